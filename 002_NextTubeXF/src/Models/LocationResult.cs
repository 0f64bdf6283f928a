using NextTube.XF.Enums;

namespace NextTube.XF.Models
{
    /// <summary>
    /// The latitude and longitude hold a position only when Status is Available.
    /// </summary>
    public class LocationResult
    {
        public LocationStatus Status { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
