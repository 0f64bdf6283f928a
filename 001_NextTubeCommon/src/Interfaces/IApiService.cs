/*
 * Contract for fetching line statuses and for fetching departures near a coordinate, optionally
 * narrowed by stop identifiers, with four stations by default.
 */
using NextTube.Common.Models.CustomApi;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NextTube.Common.Interfaces
{
    public interface IApiService
    {
        Task<IEnumerable<SimpleLineStatus>> GetTubeStatus();
        Task<Departures> GetDepartures(double latitude, double longitude, IEnumerable<string> naptanIdsAtSelectedStation, int numberOfStations = 4);
    }
}
