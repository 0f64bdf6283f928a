/*
 * Client for the transit API. It builds query URLs from a base address, fetches them through the
 * injected HTTP service and deserialises the JSON with Json.NET. The constructor adds the version
 * header before any request is made. Both methods swallow an empty body or malformed JSON and
 * return an empty result instead of throwing.
 */
using NextTube.Common.Interfaces;
using NextTube.Common.Models.CustomApi;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Globalization;
using System.Collections.Generic;

namespace NextTube.Common.Services
{
    public class ApiService : IApiService
    {
        private readonly IHttpClientService httpClientService;

        // TRANSIT_API_URL, when set, points the app at another server, such as one on this machine.
        private static string BaseUri => Environment.GetEnvironmentVariable("TRANSIT_API_URL") ?? "https://transit-api.example";

        /// <summary>
        /// BaseUri is read once per instance, here, so a later change to the variable does not
        /// reach existing instances; the placeholders are ICS codes, NaPTAN ids, lat, lon and
        /// limit.
        /// </summary>
        private readonly string departuresUri = BaseUri + "/api/departures?icsCodes={0}&naptanIds={1}&lat={2}&lon={3}&limit={4}";
        private readonly string statusUri = BaseUri + "/api/status";
        
        public ApiService(IHttpClientService httpClientService)
        {
            this.httpClientService = httpClientService;

            httpClientService.AddZumoRequestHeader();
        }

        public async Task<Departures> GetDepartures(double latitude, double longitude, IEnumerable<string> naptanIdsAtSelectedStation, int numberOfStations = 4)
        {
            // F7 with the invariant culture gives a dot separator and seven places whatever the
            // locale, so 51.5 becomes "51.5000000".
            string lat = latitude.ToString("F7", CultureInfo.InvariantCulture);
            string lon = longitude.ToString("F7", CultureInfo.InvariantCulture);

            // Several ids are comma-joined, a single id passes as is, and null or empty input
            // sends an empty value; ["A","B"] gives "A,B".
            string naptanIds = naptanIdsAtSelectedStation != null && naptanIdsAtSelectedStation.Any() ? naptanIdsAtSelectedStation.Count() > 1 ? String.Join(",", naptanIdsAtSelectedStation) : naptanIdsAtSelectedStation.Single() : String.Empty;

            // The ICS code slot always gets an empty string, so only ids, position and limit carry
            // values.
            string uri = String.Format(departuresUri, String.Empty, naptanIds, lat, lon, numberOfStations);

            string json = await httpClientService.GetStringAsync(new Uri(uri));

            Departures departures = new Departures();

            if (!String.IsNullOrEmpty(json))
            {
                try
                {
                    departures = JsonConvert.DeserializeObject<Departures>(json);
                }
                catch (Exception) { }
            }

            return departures;
        }

        public async Task<IEnumerable<SimpleLineStatus>> GetTubeStatus()
        {
            string json = await httpClientService.GetStringAsync(new Uri(statusUri));

            // Starting from an empty list means a missing body or a parse failure still returns an
            // empty sequence.
            List<SimpleLineStatus> lineStatuses = new List<SimpleLineStatus>(0);

            if (!String.IsNullOrEmpty(json))
            {
                try
                {
                    lineStatuses = JsonConvert.DeserializeObject<List<SimpleLineStatus>>(json);
                }
                catch (Exception) { }
            }

            return lineStatuses;
        }
    }
}
