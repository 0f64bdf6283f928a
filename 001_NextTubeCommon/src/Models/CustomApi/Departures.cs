/*
 * Response body that pairs live station departures with line status summaries under camel-case
 * JSON names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NextTube.Common.Models.CustomApi
{
    public class Departures
    {
        [JsonProperty("stations")]
        public List<LiveStation> Stations { get; set; }

        [JsonProperty("lineStatuses")]
        public List<SimpleLineStatus> LineStatuses { get; set; }
    }
}
