/*
 * One arrival prediction for a vehicle at a station, deserialised from camel-case JSON. The
 * departure converter groups these by LineId and then by PlatformName.
 */
using Newtonsoft.Json;

namespace NextTube.Common.Models.Tfl
{
    public class Prediction
    {
        [JsonProperty("vehicleId")]
        public string VehicleId { get; set; }

        [JsonProperty("naptanId")]
        public string NaptanId { get; set; }

        [JsonProperty("stationName")]
        public string StationName { get; set; }

        [JsonProperty("lineId")]
        public string LineId { get; set; }

        [JsonProperty("lineName")]
        public string LineName { get; set; }

        [JsonProperty("platformName")]
        public string PlatformName { get; set; }

        [JsonProperty("destinationName")]
        public string DestinationName { get; set; }

        /// <summary>
        /// Seconds until arrival; vehicles are sorted on this, and a missing value deserialises as
        /// zero.
        /// </summary>
        [JsonProperty("timeToStation")]
        public int TimeToStation { get; set; }

        [JsonProperty("towards")]
        public string Towards { get; set; }
    }
}
