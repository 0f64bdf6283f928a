/*
 * Link row with integer keys that joins a station id to a line id, read from camel-case JSON.
 */
using Newtonsoft.Json;

namespace NextTube.Common.Models.Legacy
{
    public class StationLine
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("stationId")]
        public int StationId { get; set; }
        [JsonProperty("lineId")]
        public int LineId { get; set; }
    }
}
