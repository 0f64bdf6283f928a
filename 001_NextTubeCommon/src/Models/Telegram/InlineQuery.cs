using Newtonsoft.Json;

namespace NextTube.Common.Models.Telegram
{
    // Example
    // "inline_query" : {
    //   "id" : "578368182042938165",
    //   "query" : "",
    //   "offset" : ""
    // }

    public class InlineQuery
    {
        /// <summary>
        /// Must be echoed back as InlineQueryId in the response to answer this query.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("from")]
        public User From { get; set; }

        /// <summary>
        /// Null when the user shares no location, so callers must check before using coordinates.
        /// </summary>
        [JsonProperty("location")]
        public Location Location { get; set; }

        // Text of the query (up to 512 characters)
        [JsonProperty("query")]
        public string Query { get; set; }

        // Offset of the results to be returned, can be controlled by the bot
        [JsonProperty("offset")]
        public string Offset { get; set; }
    }
}
