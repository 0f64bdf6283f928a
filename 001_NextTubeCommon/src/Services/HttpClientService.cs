/*
 * Wraps one HttpClient per instance. Fetches return null on any failure, the version header is
 * added at most once, and shutdown disposes and clears the client. After that, fetches also return
 * null.
 */
using NextTube.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace NextTube.Common.Services
{
    public class HttpClientService : IHttpClientService
    {
        private HttpClient httpClient = new HttpClient();

        public async Task<string> GetStringAsync(Uri uri)
        {
            // Stays null when the request throws, so callers must handle a null body.
            string result = null;

            try
            {
                result = await httpClient.GetStringAsync(uri);
            }
            catch (Exception) { }

            return result;
        }

        public void AddZumoRequestHeader()
        {
            string key = "ZUMO-API-VERSION";

            IEnumerable<string> values;
            // Checking first keeps repeat calls from adding the header a second time.
            if (!httpClient.DefaultRequestHeaders.TryGetValues(key, out values))
            {
                httpClient.DefaultRequestHeaders.Add(key, "2.0.0");
            }
        }

        public void OnAppShutDown()
        {
            try
            {
                httpClient.Dispose();
                httpClient = null;
            }
            catch (Exception) { }
        }
    }
}
