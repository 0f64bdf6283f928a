/*
 * One status entry of a line; the status converter keeps the entry with the lowest non-null
 * severity.
 */
using System;
using Newtonsoft.Json;

namespace NextTube.Common.Models.Tfl
{
    public class LineStatus
    {
        /// <summary>
        /// Nullable, so entries without a severity can be skipped when choosing a line's status.
        /// </summary>
        [JsonProperty("statusSeverity")]
        public Int32? StatusSeverity { get; set; }
        [JsonProperty("statusSeverityDescription")]
        public string StatusSeverityDescription { get; set; }
        [JsonProperty("reason")]
        public string Reason { get; set; }
    }
}
