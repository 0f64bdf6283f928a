/*
 * Station record read from JSON, mapping lat, lon and commonName onto Latitude, Longitude and
 * Name, plus the lines that serve it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NextTube.Common.Models.Tfl
{
    public class Station
    {
        [JsonProperty("lat")]
        public double Latitude { get; set; }
        [JsonProperty("lon")]
        public double Longitude { get; set; }
        [JsonProperty("commonName")]
        public string Name { get; set; }
        [JsonProperty("naptanId")]
        public string NaptanId { get; set; }
        /// <summary>
        /// icsCode is read as an int, while Match keeps its icsId as a string.
        /// </summary>
        [JsonProperty("icsCode")]
        public int IcsCode { get; set; }
        [JsonProperty("lines")]
        public List<Line> Lines { get; set; }
    }
}
