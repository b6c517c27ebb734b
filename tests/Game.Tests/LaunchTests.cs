/*
 * Launches the game through the harness and checks the splash's first frame, the home screen's
 * diamonds, level strip and theme labels, and then when the banner is requested. The banner check
 * depends on how much time has been ticked since start, so the two waits must stay in this order.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void LaunchShowsHomeWithDiamondsAndLevelStripThenAsksForTheBanner()
        {
            GameHarness.Start();
            // FirstScreen is the frame captured at start, before home opens. The progress bar must
            // read 0 with exactly two decimal digits, followed by an empty tip.
            Assert.Matches("splash\\s+progressBar: 0\\.\\d\\d\\s+progressTip: ", GameHarness.FirstScreen);
            string screen = GameHarness.Run("screen");
            Assert.Contains("form HomeForm", screen);
            Assert.Contains("diamondText: 0", screen);
            for (int level = 1; level <= 5; level++)
            {
                Assert.Contains("Level" + level + ": " + level, screen);
            }
            Assert.Contains("thame: [changjing1]", screen);
            Assert.Contains("thameNext: [changjing2]", screen);
            // For five more seconds no banner call is logged, and three seconds after that the
            // bridge's showBanner call appears, so the request falls between the two waits.
            GameHarness.Run("wait 5");
            Assert.DoesNotContain(UnityEngine.Debug.Lines, line => line.Contains("showBanner"));
            GameHarness.Run("wait 3");
            Assert.Contains(UnityEngine.Debug.Lines, line => line.Contains("NORROTIXPlug.showBanner"));
        }
    }
}
