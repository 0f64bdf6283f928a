/*
 * Reads only the $type field of a crowding object.
 */
using Newtonsoft.Json;

namespace NextTube.Common.Models.Tfl
{
    public class Crowding
    {
        // Example: "$type": "Tfl.Api.Presentation.Entities.Crowding, Tfl.Api.Presentation.Entities",
        [JsonProperty("$type")]
        public string Type { get; set; }
    }
}
