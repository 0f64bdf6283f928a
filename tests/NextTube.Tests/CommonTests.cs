/*
 * Checks the shared NextTube.Common code against fixed inputs. It runs the line-status converter
 * on a hand-written status array and the departure converter on predictions built by Predict, and
 * checks the tile service's addresses. It also checks the Telegram bot models both ways: parsing
 * an incoming inline query and serialising outgoing answers to JSON. Each test builds its own
 * converter or service, so no state is shared between tests.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NextTube.Common.Converters;
using NextTube.Common.Helpers;
using NextTube.Common.Models.Telegram;
using NextTube.Common.Models.Tfl;
using NextTube.Common.Services;
using Xunit;

namespace NextTube.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Central carries three statuses, one of them with no severity at all, so the
        /// worst-severity choice can be checked. Victoria and Jubilee carry one status each.
        /// </summary>
        const string LinesJson = @"[
            {""id"":""central"",""name"":""Central"",""lineStatuses"":[
                {""statusSeverity"":10,""statusSeverityDescription"":""Good Service""},
                {""statusSeverity"":6,""statusSeverityDescription"":""Severe Delays"",""reason"":""Signal failure""},
                {""statusSeverityDescription"":""Unknown""}]},
            {""id"":""victoria"",""name"":""Victoria"",""lineStatuses"":[{""statusSeverity"":10,""statusSeverityDescription"":""Good Service""}]},
            {""id"":""jubilee"",""name"":""Jubilee"",""lineStatuses"":[{""statusSeverity"":9,""statusSeverityDescription"":""Minor Delays""}]}]";

        [Fact]
        public void LineStatusesTakeTheWorstSeverityAndHonourTheIdFilter()
        {
            var converter = new TflStatusConverter();

            var all = converter.ConvertToSimpleLineStatus(LinesJson).ToList();
            Assert.Equal(new[] { "Central", "Victoria", "Jubilee" }, all.Select(s => s.Name));
            // Central's severities are 10, 6 and none, and the expected summary is the severity-6
            // status with its reason. So a lower number counts as worse, and the status with no
            // severity does not win.
            Assert.Equal(("Severe Delays", "Signal failure"), (all[0].Summary, all[0].Details));

            // The filter has stray spaces and a trailing comma, and lists jubilee before central.
            // The expected result keeps the JSON order and drops Victoria.
            var filtered = converter.ConvertToSimpleLineStatus(LinesJson, " jubilee, central,");
            Assert.Equal(new[] { "Central", "Jubilee" }, filtered.Select(s => s.Name));

            // ConvertFrom gives a JSON array string in the same line order, so index 1 is
            // Victoria. Empty input gives an empty array, and null input gives no statuses rather
            // than an exception.
            Assert.Equal("Good Service", JArray.Parse(converter.ConvertFrom(LinesJson))[1]["summary"]);
            Assert.Equal("[]", converter.ConvertFrom(""));
            Assert.Empty(converter.ConvertToSimpleLineStatus(null));
        }

        /// <summary>
        /// Every prediction shares one station and NaptanId unless another station name is passed.
        /// The line id is the lowercased line name, which the check on central.LineId relies on.
        /// </summary>
        static Prediction Predict(string line, string platform, string destination, int seconds, string station = "Oxford Circus Underground Station") =>
            new Prediction { StationName = station, NaptanId = "940GZZLUOXC", LineId = line.ToLower(), LineName = line, PlatformName = platform, DestinationName = destination, TimeToStation = seconds };

        [Fact]
        public void DepartureBoardGroupsLinesAndPlatformsSoonestFirst()
        {
            var converter = new DepatureConverter(new TrimmingHelper());
            // Central gets two westbound trains (30 s and 240 s) and one eastbound train with no
            // destination. Victoria gets one train whose destination is a placeholder.
            var station = converter.Convert(new[]
            {
                Predict("Central", "Westbound - Platform 1", "Ealing Broadway Underground Station", 240),
                Predict("Victoria", "Northbound - Platform 5", "Check Front of Train", 60),
                Predict("Central", "Eastbound - Platform 2", null, 90),
                Predict("Central", "Westbound - Platform 1", "West Ruislip Underground Station", 30),
            });

            // The station name loses its " Underground Station" suffix, and destinations are
            // trimmed the same way.
            Assert.Equal("Oxford Circus", station.Name);
            Assert.Equal(new[] { "Central", "Victoria" }, station.StationLines.Select(l => l.Name));
            var central = station.StationLines[0];
            Assert.Equal(("central", "940GZZLUOXC"), (central.LineId, central.NaptanId));
            // Platforms come in name order, not by soonest train: Westbound holds the 30-second
            // train yet comes after Eastbound at 90 seconds. Within a platform, trains run soonest
            // first, 30 then 240, though 240 was given first.
            Assert.Equal(new[] { "Eastbound - Platform 2", "Westbound - Platform 1" }, central.Platforms.Select(p => p.Name));
            Assert.Equal(new[] { "West Ruislip", "Ealing Broadway" }, central.Platforms[1].Vehicles.Select(v => v.FinalDestination));
            Assert.Equal(new[] { 30, 240 }, central.Platforms[1].Vehicles.Select(v => v.SecondsToNextStation));
            // A missing destination and the "Check Front of Train" placeholder both become "Check
            // front of vehicle".
            Assert.Equal("Check front of vehicle", central.Platforms[0].Vehicles.Single().FinalDestination);
            Assert.Equal("Check front of vehicle", station.StationLines[1].Platforms[0].Vehicles.Single().FinalDestination);

            // No predictions give no station at all. TransitApiServer relies on this null to leave
            // such stations out of its departures.
            Assert.Null(converter.Convert(new Prediction[0]));
        }

        [Fact]
        public void NamesOnTheExclusionListKeepTheirWords()
        {
            var converter = new DepatureConverter(new TrimmingHelper());
            var station = converter.Convert(new[] { Predict("DLR", "Platform 1", "Bank DLR Station", 10, "Canary Wharf DLR Station") });

            // The station name keeps " DLR Station" while the destination "Bank DLR Station" is
            // trimmed. So whether words are kept depends on the whole name, not on the word DLR.
            Assert.Equal("Canary Wharf DLR Station", station.Name);
            Assert.Equal("Bank", station.StationLines[0].Platforms[0].Vehicles[0].FinalDestination);
        }

        [Fact]
        public void LineTileAddressesFollowTheLineName()
        {
            var tiles = new OnlineTileService();

            // The line id is matched regardless of case and written capitalised, and "Waterloo and
            // City" maps to a short file name. A line with no known file gives the bare folder
            // address, and null gives an empty string.
            Assert.Equal("https://line-tiles.example/images/Central.png", tiles.GetUrl("central"));
            Assert.Equal("https://line-tiles.example/images/Wat.png", tiles.GetUrl("Waterloo and City"));
            Assert.Equal("https://line-tiles.example/images/", tiles.GetUrl("Elizabeth"));
            Assert.Equal(string.Empty, tiles.GetUrl(null));
        }

        [Fact]
        public void IncomingInlineQueryIsRead()
        {
            // The payload uses the bot API's snake_case names, which the models must map onto
            // their properties.
            var data = JsonConvert.DeserializeObject<IncomingChannelData>(@"{""inline_query"":{""id"":""578368182042938165"",
                ""from"":{""id"":7123456789,""is_bot"":false,""first_name"":""Ada"",""language_code"":""en""},
                ""location"":{""latitude"":51.5152,""longitude"":-0.1419},""query"":""oxford"",""offset"":""""}}");

            var query = data.InlineQuery;
            Assert.Equal(("578368182042938165", "oxford"), (query.Id, query.Query));
            // The user id lies beyond the 32-bit range (2,147,483,647), so From.Id must hold a
            // 64-bit value for this to read.
            Assert.Equal((7123456789, "Ada", "en"), (query.From.Id, query.From.FirstName, query.From.LanguageCode));
            // The expected value is a float literal, so this only matches a single-precision
            // latitude. A double holding 51.5152 would not equal the widened float.
            Assert.Equal(51.5152f, query.Location.Latitude);
        }

        [Fact]
        public void OutgoingMessagesAreWrittenInTheBotFormat()
        {
            // Only the query id and one result are set. The method name, cache time, result type
            // and preview flag checked below come from the models' own defaults.
            var answer = JObject.FromObject(new InlineQueryResponse<InlineQueryResultArticle>
            {
                Parameters = new InlineQueryResponseParams<InlineQueryResultArticle>
                {
                    InlineQueryId = "578368182042938165",
                    Results = new[] { new InlineQueryResultArticle { Id = "central", Title = "Central", InputMessageContent = new InputMessageContent { MessageText = "Good Service" } } }
                }
            });

            Assert.Equal("answerInlineQuery", answer["method"]);
            Assert.Equal(300, answer["parameters"]["cache_time"]);
            Assert.Equal("578368182042938165", answer["parameters"]["inline_query_id"]);
            var result = answer["parameters"]["results"][0];
            Assert.Equal(("article", "central", "Central"), ((string)result["type"], (string)result["id"], (string)result["title"]));
            Assert.Equal("Good Service", result["input_message_content"]["message_text"]);
            Assert.True((bool)result["input_message_content"]["disable_web_page_preview"]);

            // The send-message model likewise supplies its method name and Markdown parse mode
            // without either being set.
            var message = JObject.FromObject(new SendMessageChannelData { Parameters = new SendMessageParameters { Text = "Hi" } });
            Assert.Equal(("sendMessage", "Hi", "Markdown"), ((string)message["method"], (string)message["parameters"]["text"], (string)message["parameters"]["parse_mode"]));
        }
    }
}
