/*
 * One approaching vehicle: its id, destination text and seconds until it reaches the station,
 * copied from a prediction's timeToStation.
 */
using Newtonsoft.Json;

namespace NextTube.Common.Models.CustomApi
{
    public class Vehicle
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("finalDestination")]
        public string FinalDestination { get; set; }
        [JsonProperty("secondsToNextStation")]
        public int SecondsToNextStation { get; set; }
    }
}
