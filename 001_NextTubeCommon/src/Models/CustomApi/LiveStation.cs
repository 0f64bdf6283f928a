/*
 * Station payload with a display name, coordinates and per-line departures. The departure
 * converter fills only Name and StationLines, so latitude and longitude stay at zero.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NextTube.Common.Models.CustomApi
{
    public class LiveStation
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("latitude")]
        public double Latitude { get; set; }
        [JsonProperty("longitude")]
        public double Longitude { get; set; }
        [JsonProperty("stationLines")]
        public List<StationLine> StationLines { get; set; }
    }
}
