/*
 * Checks that the Settings pickers show intervals in words, that picker choices and the switch are
 * read back after the app restarts, and that Contact us opens a mail link.
 */
using Xunit;

namespace NextTube.Tests
{
    public class SettingsTests : AppTestBase
    {
        [Fact]
        public void IntervalsShowInWordsAndChoicesSurviveARestart()
        {
            StartApp();
            Do("tab Settings");
            WaitFor(@"picker 1: 20 seconds \| \(30 seconds\) \| 45 seconds \| 1 minute \| 1 minute and 30 seconds \| 2 minutes\s");

            // Two interval pickers, the train count and the switch are all changed before the
            // restart.
            Do("pick 1 none", "pick 1 45 seconds", "pick 2 2 minutes", "pick 3 5", "flip 1");
            StopApp();
            StartApp();
            Do("tab Settings");

            WaitFor(@"picker 1: .*\(45 seconds\)[\s\S]*picker 2: .*\(2 minutes\)[\s\S]*picker 3: 2 \| 3 \| \(5\) \| 10\s[\s\S]*switch 1: on");
        }

        [Fact]
        public void ContactUsOpensTheMailAddress()
        {
            StartApp();
            Do("tab Settings", "press Contact us");

            Assert.Contains("OPEN mailto:support@contact.example", Log);
        }
    }
}
