/*
 * Incoming payload wrapper that reads only the inline_query field.
 */
using Newtonsoft.Json;

namespace NextTube.Common.Models.Telegram
{
    public class IncomingChannelData
    {
        [JsonProperty("inline_query")]
        public InlineQuery InlineQuery { get; set; }
    }
}
