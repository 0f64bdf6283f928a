/*
 * Turns a line-status JSON array into simplified status records. Each line is deserialised,
 * optionally filtered by a comma-separated id list, and reduced to its name plus the summary and
 * reason of a single status. ConvertFrom serialises that result back to JSON and returns an empty
 * JSON array for null or empty input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using NextTube.Common.Constants;
using NextTube.Common.Interfaces;
using NextTube.Common.Models.CustomApi;
using NextTube.Common.Models.Tfl;

namespace NextTube.Common.Converters
{
    public class TflStatusConverter: ITflStatusConverter
    {
        public string ConvertFrom(string tflJson)
        {
            if (string.IsNullOrEmpty(tflJson))
            {
                return "[]";
            }

            var convertedData = ConvertToSimpleLineStatus(tflJson);
            
            return JsonConvert.SerializeObject(convertedData);
        }

        public IEnumerable<SimpleLineStatus> ConvertToSimpleLineStatus(string tflJson, string commaSeparatedIds = null)
        {
            if (string.IsNullOrEmpty(tflJson))
            {
                return Enumerable.Empty<SimpleLineStatus>();
            }

            IEnumerable<Line> lines = JsonConvert.DeserializeObject<List<Line>>(tflJson);
            var statuses = new List<SimpleLineStatus>();

            List<string> desiredLineIds = null;
            // With a null filter every line is kept; an empty filter string yields no ids and so
            // no lines.
            if (commaSeparatedIds != null)
            {
                // The ids are split on commas, empty entries are dropped and spaces are trimmed,
                // so "central, victoria," gives central and victoria. Contains then matches
                // Line.Id case-sensitively.
                desiredLineIds = commaSeparatedIds.Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
                lines = lines.Where(l => desiredLineIds.Contains(l.Id));
            }

            foreach (var line in lines)
            {
                var status = ConvertFromLine(line);
                statuses.Add(status);
            }

            return statuses;
        }

        private SimpleLineStatus ConvertFromLine(Line line)
        {
            var status = new SimpleLineStatus()
            {
                Name = line.Name
            };

            // Takes the status with the lowest StatusSeverity among those that have one. Each line
            // needs at least one status with a severity, or First throws.
            var latestStatus = line.LineStatuses
                .Where(l => l.StatusSeverity.HasValue)
                .OrderBy(l => l.StatusSeverity).First();

            status.Summary = latestStatus.StatusSeverityDescription;
            status.Details = latestStatus.Reason;

            return status;
        }
    }
}
