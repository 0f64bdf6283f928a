/*
 * Checks the Status tab against the server's line data. Lines not at Good Service are listed
 * first, and the good ones fold into one row whose unfolded state is tied to Settings switch 1.
 * Tapping a line raises an alert with its details, and a failure shows either a full-page error or
 * an error row above the last good list. The tests also check that sleep halts the minute refresh
 * and that navigation shows the other pages' titles.
 */
using System;
using System.Threading;
using Xunit;

namespace NextTube.Tests
{
    public class StatusTests : AppTestBase
    {
        [Fact]
        public void AppStartsOnTheHomePageTabs()
        {
            StartServer();
            StartApp();

            WaitFor(@"Tabs: \[Nearby\] \| Status \| Settings");
        }

        [Fact]
        public void LinesNotAtGoodServiceComeFirstAndTheGoodOnesFold()
        {
            StartServer();
            StartApp();
            Do("tab Status");

            // Central and Northern are not at Good Service, so they come first and the remaining
            // lines collapse into the last row.
            WaitFor(@"Last updated at .+\s+row 1: Central \| Minor Delays\s+row 2: Northern \| Part Closure\s+row 3: Good service on all other lines$");
        }

        [Fact]
        public void AllLinesGoodFoldIntoTheAllLinesRow()
        {
            // With only good lines written there is nothing to list first, so the single row says
            // all lines.
            WriteLines(("Victoria", "Good Service", null), ("Jubilee", "Good Service", null));
            StartServer();
            StartApp();
            Do("tab Status");

            WaitFor(@"row 1: Good service on all lines$");
        }

        [Fact]
        public void GoodLinesUnfoldAndFoldAndTheChoiceIsSavedAndApplied()
        {
            StartServer();
            StartApp();
            Do("tab Status");
            WaitFor("row 3: Good service");

            // Unfolding is saved as switch 1 on, folding with Show less saves it as off, and
            // flipping the switch in Settings unfolds the list again.
            Do("tap 3");
            WaitFor(@"row 2: Northern .*\s+row 3: Victoria \| Good Service\s+row 4: Jubilee \| Good Service\s+row 5: Show less$");
            Do("tab Settings");
            WaitFor("switch 1: on");

            Do("tab Status", "tap 5");
            WaitFor(@"row 3: Good service on all other lines$");
            Do("tab Settings");
            WaitFor("switch 1: off");

            Do("flip 1", "tab Status");
            WaitFor("row 5: Show less");
        }

        [Fact]
        public void TappingALineShowsItsDetails()
        {
            StartServer();
            StartApp();
            Do("tab Status");
            WaitFor("row 1: Central");

            Do("tap 1");

            Assert.Contains("ALERT Central - Minor Delays: Signal failure [OK]", Log);
        }

        [Fact]
        public void ServerDownShowsTheFullPageErrorAndRefreshReloads()
        {
            StartApp();
            Do("tab Status");
            WaitFor(@"== Status ==\s+<baseline_warning_black_24.png>\s+Could not update the status at .+\s+The line statuses could not be updated.+\s+\[Refresh\]$");

            StartServer();
            Do("press Refresh");

            WaitFor("row 1: Central");
        }

        [Fact]
        public void ServerStoppedAfterASuccessPutsAnErrorRowOnTopAndAlertsOnce()
        {
            StartServer();
            StartApp();
            Do("tab Status");
            WaitFor("row 1: Central");
            StopServer();

            // Two failing pulls still give one alert, and the previous rows stay below the error
            // row.
            Do("pull");
            WaitForRefresh();
            Do("pull");
            var screen = WaitForRefresh();

            Assert.Matches(@"row 1: <baseline_warning_black_24.png> \| Could not update the status at .+\s+row 2: Central \| Minor Delays\s+row 3: Northern .*\s+row 4: Good service on all other lines$", screen);
            Assert.Equal(1, Count("ALERT"));
            Assert.Contains("ALERT Could not update the status at", Log);
        }

        [Fact]
        public void SleepStopsTheMinuteRefreshAndResumeRefreshesWhenDue()
        {
            StartServer();
            StartApp();
            Do("tab Status");
            WaitFor("row 1: Central");

            Do("sleep");
            WriteLines(("Victoria", "Good Service", null));
            // Sleeping 62 seconds passes the minute refresh after the data has changed, yet the
            // old rows must remain until resume triggers the refresh that is due.
            Thread.Sleep(TimeSpan.FromSeconds(62));
            WaitFor("row 1: Central");

            Do("resume");
            WaitFor(@"row 1: Good service on all lines$");
        }

        [Fact]
        public void FavouritesAndMainPagesShowTheirTitlesOnceNavigatedTo()
        {
            StartApp();

            Phone.Run(() => Phone.App.NavigationService.NavigateAsync("FavouritesPage"));
            WaitFor("== Favourites ==");
            Phone.Run(() => Phone.App.NavigationService.NavigateAsync("MainPage"));
            WaitFor(@"== Main Page ==\s+Welcome to Xamarin Forms and Prism!");
        }
    }
}
