/*
 * Departures for one line at a station, inheriting the fields of SimpleLineStatus. The departure
 * converter sets Name to the line name and attaches the platforms.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NextTube.Common.Models.CustomApi
{
    public class StationLine : SimpleLineStatus
    {
        [JsonProperty("lineId")]
        public string LineId { get; set; }
        [JsonProperty("lineName")]
        public string LineName { get; set; }
        [JsonProperty("naptanId")]
        public string NaptanId { get; set; }
        [JsonProperty("platforms")]
        public List<Platform> Platforms { get; set; }
    }
}
