/*
 * Maps a Telegram user object onto properties with snake_case JSON names.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace NextTube.Common.Models.Telegram
{
    // Reference: https://core.telegram.org/bots/api#user
    // Example
    //
    // {
    //     "ok" : true,
    //     "result" : {
    //         "id" : 238763632,
    //         "is_bot" : true,
    //         "first_name" : "London Tube Bot",
    //         "username" : "londontubebot"
    //     }
    // }
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class User
    {
        /// <summary>
        /// The numeric user id is held as a 64-bit long.
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("is_bot")]
        public bool IsBot { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        /// <summary>
        /// last_name, username and language_code stay null when the incoming JSON leaves them out.
        /// </summary>
        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("language_code")]
        public string LanguageCode { get; set; }
    }
}
