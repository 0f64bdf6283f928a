/*
 * Minimal pairing of a line name with a stop id, serialised as lineName and naptanId.
 */
using Newtonsoft.Json;

namespace NextTube.Common.Models.CustomApi
{
    public class SimpleStationLine
    {
        [JsonProperty("lineName")]
        public string LineName { get; set; }
        [JsonProperty("naptanId")]
        public string NaptanId { get; set; }
    }
}
