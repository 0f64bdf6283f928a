using System.Collections.Generic;
using Newtonsoft.Json;

namespace NextTube.Common.Models.CustomApi
{
    /// <summary>
    /// One platform of a line at a station, with its vehicles soonest first.
    /// </summary>
    public class Platform
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("vehicles")]
        public List<Vehicle> Vehicles { get; set; }
    }
}
