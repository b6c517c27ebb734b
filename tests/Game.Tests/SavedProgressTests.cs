// Saved progress: the "Setting.User" round trip through the data folder's settings file, and the
// date component's first login of a day.
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class SavedProgressTests
    {
        /// <summary>
        /// This setting holds the last login time as an int in seconds, so subtracting 24 * 3600
        /// moves it back one day.
        /// </summary>
        private const string LoginKey = "GameDateComponent_LoginDateTIme";

        [Fact]
        public void DiamondsAndLevelAreBackOnTheNextLaunchWithTheSameDataFolder()
        {
            GameHarness.Start();
            GameHarness.Run(Enumerable.Repeat("click diamond", 5).ToArray());
            // Winning the level saves the user data (NormalGame.LoadNextLevel -> UserComponent.AddLevel -> Save).
            GameHarness.Run("key N");

            // Starting with the same data folder relaunches on the saved settings, whereas
            // GameHarness.Start() with no argument begins empty.
            GameHarness.Start(GameHarness.DataFolder);
            Assert.Contains("diamondText: 100000", GameHarness.Run("screen"));
            Assert.Equal(2, EvdeRia.GameEntry.User.GetLevelIndexForUI());
            Assert.Contains(UnityEngine.Debug.Lines, line => line.StartsWith("[GameAnalytics] progression:Start:Level2:"));
        }

        [Fact]
        public void FirstLoginOfADayClearsTheDailyCountersALaterLoginKeepsThem()
        {
            GameHarness.Start();
            // On a fresh data folder there is no earlier login, so this is not the same day.
            Assert.False(EvdeRia.GameEntry.Date.IsSameDay());
            // Yesterday's login with games played then.
            int now = EvdeRia.GameEntry.Setting.GetInt(LoginKey, 0);
            // The stored login is moved a full day back so that the next launch counts as a new
            // day's first login.
            EvdeRia.GameEntry.Setting.SetInt(LoginKey, now - 24 * 3600);
            EvdeRia.GameEntry.User.AddGameCount();
            EvdeRia.GameEntry.User.AddGameCount();

            GameHarness.Start(GameHarness.DataFolder);
            Assert.False(EvdeRia.GameEntry.Date.IsSameDay());
            // The first login of the day clears today's count but keeps the running total of 2.
            Assert.Equal(0, EvdeRia.GameEntry.User.GetGameCountToday());
            Assert.Equal(2, EvdeRia.GameEntry.User.Data.GameCountFromNowOn);
            EvdeRia.GameEntry.User.AddGameCount();

            GameHarness.Start(GameHarness.DataFolder);
            // A relaunch on the same day keeps the one game counted after the previous launch.
            Assert.True(EvdeRia.GameEntry.Date.IsSameDay());
            Assert.Equal(1, EvdeRia.GameEntry.User.GetGameCountToday());
        }
    }
}
