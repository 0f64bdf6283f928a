/*
 * Shapes of a stop-point search response: the query text, a total count and an array of matches.
 * Each match describes one stop with its ids, coordinates, lines, modes and parent ids.
 */
using Newtonsoft.Json;

namespace NextTube.Common.Models.Tfl
{
    public class StopPointSearchResponse
    {
        /// <summary>
        /// Stays null when the response has no matches field.
        /// </summary>
        [JsonProperty("matches")]
        public Match[] Matches { get; set; }

        [JsonProperty("query")]
        public string Query { get; set; }

        [JsonProperty("total")]
        public long Total { get; set; }

        [JsonProperty("$type")]
        public string Type { get; set; }
    }

    public class Match
    {
        [JsonProperty("icsId")]
        public string IcsId { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Lat and Lon keep the short JSON names, while Station renames the same fields to Latitude
        /// and Longitude.
        /// </summary>
        [JsonProperty("lat")]
        public double Lat { get; set; }

        [JsonProperty("lines")]
        public SearchLine[] Lines { get; set; }

        [JsonProperty("lon")]
        public double Lon { get; set; }

        [JsonProperty("modes")]
        public string[] Modes { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// parentId, stationId and topMostParentId are plain strings that stay null when absent.
        /// </summary>
        [JsonProperty("parentId")]
        public string ParentId { get; set; }

        [JsonProperty("stationId")]
        public string StationId { get; set; }

        /// <summary>
        /// status is read as a boolean.
        /// </summary>
        [JsonProperty("status")]
        public bool Status { get; set; }

        [JsonProperty("stopLetter")]
        public string StopLetter { get; set; }

        [JsonProperty("stopType")]
        public string StopType { get; set; }

        [JsonProperty("topMostParentId")]
        public string TopMostParentId { get; set; }

        [JsonProperty("towards")]
        public string Towards { get; set; }

        [JsonProperty("$type")]
        public string Type { get; set; }

        /// <summary>
        /// zone is kept as a string, not a number.
        /// </summary>
        [JsonProperty("zone")]
        public string Zone { get; set; }
    }
}
