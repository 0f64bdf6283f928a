// Stand-in for the app's own transit API server, which cannot be had here. It does the server's
// work with NextTube.Common's converters on transit-API-format data (lines.json, stations.json,
// arrivals.json) read on every request from the folder given by --data (default: sample/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using NextTube.Common.Converters;
using NextTube.Common.Helpers;
using NextTube.Common.Models.CustomApi;
using NextTube.Common.Models.Tfl;

namespace NextTube.TransitApi
{
    public static class TransitApiServer
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Takes --urls (e.g. http://127.0.0.1:5080) and --data (the data folder).
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var dataFolder = app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "sample");
            string Read(string name) => File.ReadAllText(Path.Combine(dataFolder, name));

            app.MapGet("/api/status", () => Results.Text(new TflStatusConverter().ConvertFrom(Read("lines.json")), "application/json"));

            app.MapGet("/api/departures", (string naptanIds, double lat, double lon, int limit) =>
            {
                var stations = JsonConvert.DeserializeObject<List<Station>>(Read("stations.json"));
                var predictions = JsonConvert.DeserializeObject<List<Prediction>>(Read("arrivals.json"));
                var wanted = (naptanIds ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries);
                var chosen = stations.Where(s => wanted.Contains(s.NaptanId)).ToList();
                chosen.AddRange(stations.Except(chosen).OrderBy(s => Distance(lat, lon, s.Latitude, s.Longitude)).Take(limit));

                var converter = new DepatureConverter(new TrimmingHelper());
                var served = new List<Station>();
                var departures = new Departures { Stations = new List<LiveStation>() };
                foreach (var station in chosen)
                {
                    var liveStation = converter.Convert(predictions.Where(p => p.NaptanId == station.NaptanId));
                    if (liveStation != null)
                    {
                        liveStation.Latitude = station.Latitude;
                        liveStation.Longitude = station.Longitude;
                        departures.Stations.Add(liveStation);
                        served.Add(station);
                    }
                }

                var lineIds = string.Join(",", served.SelectMany(s => s.Lines).Select(l => l.Id).Distinct());
                departures.LineStatuses = new TflStatusConverter().ConvertToSimpleLineStatus(Read("lines.json"), lineIds).ToList();
                return Results.Text(JsonConvert.SerializeObject(departures), "application/json");
            });

            return app;
        }

        /// <summary>
        /// Great-circle distance in kilometres (haversine).
        /// </summary>
        private static double Distance(double lat1, double lon1, double lat2, double lon2)
        {
            double Radians(double degrees) => degrees * Math.PI / 180;
            var a = Math.Pow(Math.Sin(Radians(lat2 - lat1) / 2), 2)
                + Math.Cos(Radians(lat1)) * Math.Cos(Radians(lat2)) * Math.Pow(Math.Sin(Radians(lon2 - lon1) / 2), 2);
            return 6371 * 2 * Math.Asin(Math.Sqrt(a));
        }
    }
}
