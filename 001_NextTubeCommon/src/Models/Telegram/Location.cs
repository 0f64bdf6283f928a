using Newtonsoft.Json;

namespace NextTube.Common.Models.Telegram
{
    /// <summary>
    /// Coordinates sent by the user, held as float, narrower than the double used in station
    /// models.
    /// </summary>
    public class Location
    {
        [JsonProperty("longitude")]
        public float Longitude { get; set; }

        [JsonProperty("latitude")]
        public float Latitude { get; set; }
    }
}
