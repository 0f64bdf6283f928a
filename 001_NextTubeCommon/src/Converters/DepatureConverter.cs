/*
 * Builds one LiveStation from a set of arrival predictions. The station name comes from the first
 * prediction. The predictions are then grouped into one StationLine per LineId; each line holds
 * its platforms sorted by name, and each platform holds its vehicles sorted by seconds to arrival.
 * Station and destination names pass through the trimming helper unless they start with an
 * excluded name. The input sequence is enumerated several times: by Any, First, Distinct, and
 * twice for each line.
 */
using System.Collections.Generic;
using System.Linq;
using NextTube.Common.Comparers;
using NextTube.Common.Interfaces;
using NextTube.Common.Models.CustomApi;
using NextTube.Common.Models.Tfl;

namespace NextTube.Common.Converters
{
    public class DepatureConverter : IDepartureConverter
    {
        private readonly ITrimmingHelper trimmingHelper;

        public DepatureConverter(ITrimmingHelper trimmingHelper)
        {
            this.trimmingHelper = trimmingHelper;
        }

        /// <summary>
        /// A null or empty input returns null, not a station with no lines.
        /// </summary>
        public LiveStation Convert(IEnumerable<Prediction> tflPredictions)
        {
            if (tflPredictions == null || !tflPredictions.Any())
            {
                return null;
            }
            var stationLines = ConvertToStationLines(tflPredictions);
            // Only the first prediction's station name is used, whatever names the others carry.
            var firstPrediction = tflPredictions.First();
            return new LiveStation()
            {
                Name = trimmingHelper.IsInOptionalExclusionList(firstPrediction.StationName) ? firstPrediction.StationName : trimmingHelper.Trim(firstPrediction.StationName),
                StationLines = stationLines
            };
        }

        private List<StationLine> ConvertToStationLines(IEnumerable<Prediction> tflPredictions)
        {
            var stationLines = new List<StationLine>();

            var comparer = new PredictionLineComparer();
            // Distinct keeps the first prediction for each LineId, so predictions A(central),
            // B(central), C(district) give two lines built from A and C; both Name and LineName
            // get that prediction's LineName.
            foreach (var prediction in tflPredictions.Distinct(comparer))
            {
                stationLines.Add(new StationLine()
                {
                    LineId = prediction.LineId,
                    LineName = prediction.LineName,
                    Name = prediction.LineName,
                    NaptanId = prediction.NaptanId,
                    Platforms = ConvertToPlatforms(tflPredictions, prediction.LineId)
                });
            }

            return stationLines;
        }

        private List<Platform> ConvertToPlatforms(IEnumerable<Prediction> tflPredictions, string lineId)
        {
            var platforms = new List<Platform>();
            // This query is lazy, so it is evaluated again by the platform-name pass and by the
            // vehicle pass below.
            var filtered = tflPredictions.Where(p => p.LineId == lineId);
            // Each distinct platform name becomes one empty platform, sorted with the default
            // string ordering.
            var platformNames = filtered.Select(p => p.PlatformName).Distinct().OrderBy(n => n);
            foreach (var platformName in platformNames)
            {
                platforms.Add(new Platform()
                {
                    Name = platformName,
                    Vehicles = new List<Vehicle>()
                });
            }

            foreach (var prediction in filtered)
            {
                var vehicle = ConvertToVehicle(prediction);
                // A destination that trims to empty, or a raw DestinationName equal to
                // CheckFrontOfTrain ignoring case, is replaced by CheckFrontOfVehicle.
                if (string.IsNullOrEmpty(vehicle.FinalDestination) || Constants.TubeStatus.CheckFrontOfTrain.Equals(prediction.DestinationName, System.StringComparison.OrdinalIgnoreCase))
                {
                    vehicle.FinalDestination = Constants.TubeStatus.CheckFrontOfVehicle;
                }

                // Single finds exactly one match because the platforms were built from the
                // distinct platform names of these same filtered predictions.
                platforms.Single(p => p.Name == prediction.PlatformName).Vehicles.Add(vehicle);
            }

            foreach (var platform in platforms)
            {
                // OrderBy is stable, so vehicles with equal SecondsToNextStation keep their input
                // order.
                platform.Vehicles = platform.Vehicles.OrderBy(v => v.SecondsToNextStation).ToList();
            }

            return platforms;
        }

        private Vehicle ConvertToVehicle(Prediction prediction)
        {
            return new Vehicle()
            {
                Id = prediction.VehicleId,
                FinalDestination = trimmingHelper.IsInOptionalExclusionList(prediction.DestinationName) ? prediction.DestinationName : trimmingHelper.Trim(prediction.DestinationName),
                SecondsToNextStation = prediction.TimeToStation
            };
        }
    }
}
