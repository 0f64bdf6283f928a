/*
 * Contract for fetching text by URI, adding a header and shutting down.
 */
using System;
using System.Threading.Tasks;

namespace NextTube.Common.Interfaces
{
    public interface IHttpClientService
    {
        Task<string> GetStringAsync(Uri uri);
        void AddZumoRequestHeader();
        void OnAppShutDown();
    }
}
