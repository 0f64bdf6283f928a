using Newtonsoft.Json;

namespace NextTube.Common.Models.Telegram
{
    /// <summary>
    /// Base of one result in an inline query answer; subclasses fix Type.
    /// </summary>
    public class InlineQueryResult
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
