/*
 * Runs the Nearby tab end to end on fake data. The constructor writes stations.json and
 * arrivals.json, and each test starts the server and app, sends commands through Do and matches
 * the screen text with WaitFor regular expressions. Tests that change data call WriteArrivals
 * again, then pull or wait for a timed refresh so the app reads the new file.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace NextTube.Tests
{
    public class NearbyTests : AppTestBase
    {
        /// <summary>
        /// Traced from WriteArrivals: 150 s gives Epping | 2 min, and the westbound 30, 100 and 200
        /// s give Due, 1 min and 3 min, so times show as whole minutes rounded down, with under a
        /// minute shown as Due. The 400 s train is cut by the train limit, and the closing $ fails
        /// the match if anything follows.
        /// </summary>
        const string OxfordCircusCentral = @"Oxford Circus / Central\s+Status: Minor Delays\s+-- Eastbound - Platform 2 --\s+row 1: Epping \| 2 min\s+-- Westbound - Platform 1 --\s+row 2: Ealing Broadway \| Due\s+row 3: Ealing Broadway \| 1 min\s+row 4: Ealing Broadway \| 3 min$";

        /// <summary>
        /// The coordinates decide the distance order the tests expect: from Oxford Circus the four
        /// nearest are Oxford Circus, Bond Street, Tottenham Court Road and Green Park, which
        /// leaves Warren Street out.
        /// </summary>
        static readonly (string NaptanId, string Name, double Lat, double Lon, string[] Lines)[] Stations =
        {
            ("940GZZLUOXC", "Oxford Circus", 51.5152, -0.1419, new[] { "Central", "Victoria" }),
            ("940GZZLUBND", "Bond Street", 51.5143, -0.1497, new[] { "Central" }),
            ("940GZZLUGPK", "Green Park", 51.5069, -0.1428, new[] { "Victoria" }),
            ("940GZZLUTCR", "Tottenham Court Road", 51.5164, -0.1304, new[] { "Northern" }),
            ("940GZZLUWRR", "Warren Street", 51.5249, -0.1383, new[] { "Victoria" }),
        };

        public NearbyTests()
        {
            WriteData("stations.json", Stations.Select(s => new
            {
                naptanId = s.NaptanId, commonName = s.Name + " Underground Station", lat = s.Lat, lon = s.Lon, icsCode = 1,
                lines = s.Lines.Select(l => new { id = l.ToLower(), name = l })
            }));
            // Green Park has no train in the default set, so this 45 s train lets the tests choose
            // Green Park and see Due.
            WriteArrivals(("940GZZLUGPK", "Victoria", "Southbound - Platform 4", "Brixton", 45));
        }

        /// <summary>
        /// Oxford Circus has two Central line platforms, one with four trains, and a Victoria line
        /// platform; the others have one train each, plus those given.
        /// </summary>
        void WriteArrivals(params (string NaptanId, string Line, string Platform, string Destination, int Seconds)[] more)
        {
            var arrivals = new[]
            {
                ("940GZZLUOXC", "Central", "Westbound - Platform 1", "Ealing Broadway", 200),
                ("940GZZLUOXC", "Central", "Westbound - Platform 1", "Ealing Broadway", 30),
                ("940GZZLUOXC", "Central", "Westbound - Platform 1", "Ealing Broadway", 400),
                ("940GZZLUOXC", "Central", "Westbound - Platform 1", "Ealing Broadway", 100),
                ("940GZZLUOXC", "Central", "Eastbound - Platform 2", "Epping", 150),
                ("940GZZLUOXC", "Victoria", "Northbound - Platform 5", "Walthamstow Central", 500),
                ("940GZZLUBND", "Central", "Westbound - Platform 1", "West Ruislip", 60),
                ("940GZZLUTCR", "Northern", "Northbound - Platform 1", "Edgware", 90),
                ("940GZZLUWRR", "Victoria", "Southbound - Platform 4", "Brixton", 75),
            }.Concat(more);
            // Each station name is looked up in Stations, so First throws for an arrival whose
            // naptanId is not listed there.
            WriteData("arrivals.json", arrivals.Select(a => new
            {
                naptanId = a.Item1, stationName = Stations.First(s => s.NaptanId == a.Item1).Name + " Underground Station", lineId = a.Item2.ToLower(), lineName = a.Item2,
                platformName = a.Item3, destinationName = a.Item4, timeToStation = a.Item5
            }));
        }

        [Fact]
        public void NearestStationLineShowsItsStatusAndNextTrainsUpToTheSetting()
        {
            StartServer();
            StartApp();
            WaitFor(@"== Nearby ==\s+\[More options\]\s+" + OxfordCircusCentral);

            // Picker 3 limits the trains shown per platform, and choosing 2 drops the 3 min train.
            Do("tab Settings", "pick 3 2", "tab Nearby");

            WaitFor(@"row 2: Ealing Broadway \| Due\s+row 3: Ealing Broadway \| 1 min$");
        }

        [Fact]
        public void MoreOptionsListsEveryStationLineAndTheChoiceIsShownUntilCancelled()
        {
            StartServer();
            StartApp();
            WaitFor("Oxford Circus / Central");

            Do("press More options");
            // The ticked row is the current choice and comes first, and Warren Street is absent
            // because it is not among the four nearest stations.
            WaitFor(@"row 1: Oxford Circus / Central \| <baseline_check_black_24.png>\s+row 2: Oxford Circus / Victoria\s+row 3: Bond Street / Central\s+row 4: Tottenham Court Road / Northern\s+row 5: Green Park / Victoria$");
            Do("tap 5");
            WaitFor(@"Green Park / Victoria\s+Status: Good Service\s+-- Southbound - Platform 4 --\s+row 1: Brixton \| Due$");

            Do("press More options");
            WaitFor(@"row 1: Green Park / Victoria \| <baseline_check_black_24.png>\s+row 2: Oxford Circus / Central\s");
            Do("press Cancel");
            WaitFor(@"== Nearby ==\s+\[More options\]\s+Green Park / Victoria");
        }

        [Fact]
        public void TheChosenStationStaysWhileItHasTrainsThenTheNearestIsShownAgain()
        {
            StartServer();
            StartApp();
            WaitFor("Oxford Circus / Central");
            Do("press More options", "tap 5");
            WaitFor("Green Park / Victoria");

            // Green Park is no longer among the four stations nearest the new position.
            Do("location 51.535 -0.105", "pull");
            WaitForRefresh();
            Do("press More options");
            // From 51.535, -0.105 the order is Warren Street, Tottenham Court Road, Oxford Circus,
            // Bond Street, Green Park. The chosen Green Park still has a train, so it stays on top
            // above the lines of the four nearest.
            WaitFor(@"row 1: Green Park / Victoria \| <baseline_check_black_24.png>\s+row 2: Warren Street / Victoria\s+row 3: Tottenham Court Road / Northern\s+row 4: Oxford Circus / Central\s+row 5: Oxford Circus / Victoria\s+row 6: Bond Street / Central$");
            Do("press Cancel");

            // Rewriting the defaults removes the Green Park train, so the next pull drops the
            // choice and shows the nearest station, Warren Street.
            WriteArrivals();
            Do("pull");
            WaitFor(@"\[More options\]\s+Warren Street / Victoria");
            Do("location 51.5152 -0.1419", "pull");
            WaitFor(OxfordCircusCentral);
        }

        [Theory]
        [InlineData("denied", "Permission to use your location was denied")]
        [InlineData("off", "Location services are turned off")]
        [InlineData("unavailable", "Your location is not available right now")]
        public void EachLocationOutcomeShowsItsMessageUntilTheTabIsNextActive(string outcome, string message)
        {
            StartServer();
            StartApp();
            WaitFor("Oxford Circus / Central");

            Do("location " + outcome, "pull");
            WaitFor($@"== Nearby ==\s+<baseline_warning_black_24.png>\s+{message}.*$");

            // The position is restored and the tab is left and reopened, which is when the message
            // must give way to departures.
            Do("location 51.5152 -0.1419", "tab Status", "tab Nearby");
            WaitFor(OxfordCircusCentral);
        }

        [Fact]
        public void ServerDownShowsTheFullPageErrorAndRefreshReloads()
        {
            StartApp();
            WaitFor(@"== Nearby ==\s+<baseline_warning_black_24.png>\s+Nearby departures could not be loaded.*\s+\[Refresh\]$");

            StartServer();
            Do("press Refresh");

            WaitFor(OxfordCircusCentral);
        }

        [Fact]
        public void ServerStoppedAfterASuccessKeepsTheTrainsWithAShortMessageAndAlertsOnce()
        {
            StartServer();
            StartApp();
            WaitFor("Oxford Circus / Central");
            StopServer();

            // Two failed pulls check that the alert fires only once, while the old trains stay in
            // place under a short message.
            Do("pull");
            WaitForRefresh();
            Do("pull");
            var screen = WaitForRefresh();

            Assert.Matches(@"Status: Minor Delays\s+<baseline_warning_black_24.png>\s+The departures could not be updated.\s+-- Eastbound", screen);
            Assert.Equal(1, Count("ALERT"));
            Assert.Contains("ALERT Departures not updated:", Log);

            StartServer();
            Do("pull");
            WaitFor(@"Status: Minor Delays\s+-- Eastbound");
        }

        [Fact]
        public void DeparturesAndPositionRefreshOnTheirIntervalsWhileActiveAndNotAsleep()
        {
            StartServer();
            StartApp();
            // With picker 1 at 20 seconds and picker 2 at 15 seconds, the longer waits passed to
            // WaitFor below leave room for one interval of each.
            Do("tab Settings", "pick 1 20 seconds", "pick 2 15 seconds", "tab Nearby");
            WaitFor("row 1: Epping \\| 2 min");

            WriteArrivals(("940GZZLUOXC", "Central", "Eastbound - Platform 2", "Epping", 600));
            // The added 600 s train shows as 10 min in row 2, after the 150 s train, so seeing it
            // proves a timed refresh ran.
            WaitFor("row 2: Epping \\| 10 min", 25);

            Do("sleep");
            WriteArrivals();
            // The wait runs past the 20 second interval after the data is reverted, so the 10 min
            // train must remain, showing that no refresh runs while asleep.
            Thread.Sleep(TimeSpan.FromSeconds(22));
            WaitFor("row 2: Epping \\| 10 min");

            Do("resume");
            WaitFor("row 1: Epping \\| 2 min");

            Do("location off");
            // No pull is sent, so this message can only come from the timed position refresh.
            WaitFor("Location services are turned off", 20);
        }
    }
}
