using Newtonsoft.Json;

namespace NextTube.Common.Models.CustomApi
{
    /// <summary>
    /// A line's name with its current status summary and the reason behind it.
    /// </summary>
    public class SimpleLineStatus
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("summary")]
        public string Summary { get; set; }
        [JsonProperty("details")]
        public string Details { get; set; }
    }
}
