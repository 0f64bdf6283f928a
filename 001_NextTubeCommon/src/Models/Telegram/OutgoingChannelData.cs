/*
 * Outgoing payloads name a Telegram Bot API method together with its parameters. A sendMessage
 * payload sends Markdown text by default.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

// ReSharper disable InconsistentNaming

namespace NextTube.Common.Models.Telegram
{
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public abstract class OutgoingChannelData
    {
        /// <summary>
        /// Each subclass constructor sets this, for example SendMessageChannelData sets
        /// "sendMessage".
        /// </summary>
        [JsonProperty("method")]
        public string Method { get; set; }
    }

    public class SendMessageChannelData : OutgoingChannelData
    {
        public SendMessageChannelData()
        {
            Method = "sendMessage";
        }

        [JsonProperty("parameters")]
        public SendMessageParameters Parameters { get; set; }
    }

    public class SendMessageParameters
    {
        [JsonProperty("text")]
        public string Text { get; set; }

        /// <summary>
        /// Defaults to false here, unlike InputMessageContent, where it defaults to true.
        /// </summary>
        [JsonProperty("disable_web_page_preview")]
        public bool DisableWebPagePreview { get; set; }

        // We are defaulting to Markdown now
        // Valid options are HTML and Markdown
        [JsonProperty("parse_mode")]
        public string ParseMode { get; set; } = "Markdown";
    }
}
