using System.Collections.Generic;
using Newtonsoft.Json;

namespace NextTube.Common.Models.Tfl
{
    /// <summary>
    /// A line with its status entries, as deserialised from the transit API.
    /// </summary>
    public class Line
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("lineStatuses")]
        public List<LineStatus> LineStatuses { get; set; }
    }
}
