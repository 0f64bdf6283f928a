/*
 * Contract for looking up departures by stop identifier, by numeric code or by position. The
 * combined GetDepartures takes every filter as optional, and the limit defaults to four. Bus
 * departures come back as raw prediction lists rather than as a Departures object.
 */
using NextTube.Common.Models.CustomApi;
using NextTube.Common.Models.Tfl;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NextTube.Common.Interfaces
{
    public interface IDepartureService
    {
        Task<Departures> GetDeparturesByNaptanId(IEnumerable<string> naptanIds);

        Task<Departures> GetDeparturesByIcsCode(IEnumerable<int> icsCodes);

        Task<Departures> GetNearbyDepartures(double? latitude, double? longitude, int? limit = 4);

        Task<Departures> GetDepartures(IEnumerable<string> naptanIds = null, IEnumerable<int> icsCodes = null, double? latitude = null, double? longitude = null, int? limit = 4);

        Task<List<Prediction>> GetBusDepartures(IEnumerable<string> busStopCodes, IEnumerable<string> naptanIds);
    }
}
