/*
 * Article-type inline query result and the message content it sends, with fields mapped to
 * snake_case JSON names.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace NextTube.Common.Models.Telegram
{
    // Example:
    // {
    //     "id" : "chatty_bot_vse_dobre",
    //     "type" : "article",
    //     "title" : "Vse dobre",
    //     "input_message_content" : {
    //         "message_text" : "Vse dobre, spasibo"
    //     }
    // }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class InlineQueryResultArticle : InlineQueryResult
    {
        /// <summary>
        /// Holds the message that is sent when this result is chosen.
        /// </summary>
        [JsonProperty("input_message_content")]
        public InputMessageContent InputMessageContent { get; set; }

        [JsonProperty("thumb_url")]
        public string ThumbUrl { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Type comes from the InlineQueryResult base class; this constructor fixes it to
        /// "article".
        /// </summary>
        public InlineQueryResultArticle()
        {
            Type = "article";
        }
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class InputMessageContent
    {
        [JsonProperty("message_text")]
        public string MessageText { get; set; }

        /// <summary>
        /// Stays null unless a caller sets a parse mode.
        /// </summary>
        [JsonProperty("parse_mode")]
        public string ParseMode { get; set; }

        /// <summary>
        /// Defaults to true, so link previews are off unless a caller clears this flag.
        /// </summary>
        [JsonProperty("disable_web_page_preview")]
        public bool DisableWebPagePreview { get; set; } = true;
    }
}
