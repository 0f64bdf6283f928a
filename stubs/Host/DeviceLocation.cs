// Stand-in for the phone's location services (there is no device here): the position, or the
// reason there is none, is set from the host's command line or the typed command "location".
using System;
using System.Globalization;
using System.Threading.Tasks;
using NextTube.XF.Enums;
using NextTube.XF.Interfaces;
using NextTube.XF.Models;

namespace NextTube.Host
{
    public class DeviceLocation : ILocationService
    {
        public const string Default = "51.5152 -0.1419";

        private LocationResult current;

        public DeviceLocation()
        {
            Set(Default);
        }

        /// <summary>
        /// Takes "latitude longitude", "denied", "off" or "unavailable".
        /// </summary>
        public void Set(string text)
        {
            var words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            current = words[0] switch
            {
                "denied" => new LocationResult { Status = LocationStatus.PermissionDenied },
                "off" => new LocationResult { Status = LocationStatus.Disabled },
                "unavailable" => new LocationResult { Status = LocationStatus.Unavailable },
                _ => new LocationResult
                {
                    Status = LocationStatus.Available,
                    Latitude = double.Parse(words[0], CultureInfo.InvariantCulture),
                    Longitude = double.Parse(words[1], CultureInfo.InvariantCulture)
                }
            };
        }

        public Task<LocationResult> GetLocationAsync() => Task.FromResult(current);
    }
}
