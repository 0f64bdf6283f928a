/*
 * Contract for searching stations and bus stops by name. Listing a station's lines by its integer
 * code is synchronous, unlike the two searches.
 */
using NextTube.Common.Models.CustomApi;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NextTube.Common.Interfaces
{
    public interface INameSearchService
    {
        Task<List<NameSearchResult>> NameSearch(string name);

        List<SimpleStationLine> GetStationLines(int stationIcsCode);

        Task<List<BusStopNameSearchResult>> SearchForBusStops(string name);
    }
}
