using Newtonsoft.Json;

namespace NextTube.Common.Models.Telegram
{
    // Example:
    // {
    //     "method" : "answerInlineQuery",
    //     "parameters" : {
    //         "cache_time" : 30,
    //         "results" : [
    //             {
    //                 "id" : "chatty_bot_vse_dobre",
    //                 "type" : "article",
    //                 "title" : "Vse dobre",
    //                 "input_message_content" : {
    //                     "message_text" : "Vse dobre, spasibo"
    //                 }
    //             },
    //             {
    //                 "id" : "chatty_bot_kak_dela",
    //                 "type" : "article",
    //                 "title" : "Kak dela?",
    //                 "input_message_content" : {
    //                     "message_text" : "Kak dela"
    //                 }
    //             }
    //         ],
    //         "inline_query_id" : "578368182042938165"
    //     }
    // }

    public class InlineQueryResponse<T> : OutgoingChannelData where T : class
    {
        /// <summary>
        /// Fixes the outgoing method name so the channel routes this message as an inline query
        /// answer.
        /// </summary>
        public InlineQueryResponse()
        {
            Method = "answerInlineQuery";
        }

        [JsonProperty("parameters")]
        public InlineQueryResponseParams<T> Parameters { get; set; }
    }

    /// <summary>
    /// Parameters for answering an inline query; T is the result type, such as
    /// InlineQueryResultArticle.
    /// </summary>
    public class InlineQueryResponseParams<T> where T : class
    {
        // This is so that Telegram doesn't keep hitting this service
        [JsonProperty("cache_time")]
        public int CacheTime { get; set; } = 300;

        /// <summary>
        /// Must match the Id of the incoming InlineQuery being answered.
        /// </summary>
        [JsonProperty("inline_query_id")]
        public string InlineQueryId { get; set; }

        /// <summary>
        /// Serialised as a JSON array; each element is emitted with its own properties.
        /// </summary>
        [JsonProperty("results")]
        public T[] Results { get; set; }
    }
}
