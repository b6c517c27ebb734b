// Level panel: GMForm opened from home by five taps on thameNext.
using System.Linq;
using EvdeRia;
using Xunit;

namespace Game.Tests
{
    public class LevelPanelTests
    {
        /// <summary>
        /// Repeats the five-tap thameNext gesture and asserts that GMForm opened, so it only works
        /// while home is showing.
        /// </summary>
        private static void OpenPanel()
        {
            GameHarness.Run(Enumerable.Repeat("click thameNext", 5).ToArray());
            Assert.True(GameHarness.IsOpen("GMForm"));
        }

        /// <summary>
        /// Ticks for up to 20 seconds until the named scene is loaded, the player exists, home is
        /// open again and the panel has closed.
        /// </summary>
        private static bool LevelLoadedWithHome(string scene)
        {
            return LevelFixture.TickUntil(() => GameEntry.Scene.SceneIsLoaded(AssetUtility.GetSceneAsset(scene)) && LevelFixture.Player != null
                && GameHarness.IsOpen("HomeForm") && !GameHarness.IsOpen("GMForm"), 20f);
        }

        [Fact]
        public void ZeroFollowsTheLevelTableThenThreeLoadsLevelThreeAndHomeShowsItsStrip()
        {
            LevelFixture.StartLevel();
            // 0: the level table's order, the saved level index 1 after the win names the scene (row 1: Level2).
            OpenPanel();
            // The completion line shows that input 0 is treated as winning the current level
            // rather than jumping to a numbered one.
            GameHarness.Run("type JumpLevelInput 0", "click Jump");
            Assert.Contains(UnityEngine.Debug.Lines, line => line.StartsWith("[GameAnalytics] progression:Complete:Level1:"));
            Assert.True(LevelLoadedWithHome("Level2"), "level 2 did not load with home open");
            Assert.Equal(1, EvdeRia.Game.instance.CurrentGame.levelData.Id);

            OpenPanel();
            // A number between 1 and 25 jumps directly: Level3 loads and levelIndex becomes 3,
            // while the home strip still lists levels 1 to 5.
            GameHarness.Run("type JumpLevelInput 3", "click Jump");
            Assert.True(LevelLoadedWithHome("Level3"), "level 3 did not load with home open");
            Assert.Equal(3, EvdeRia.Game.instance.levelIndex);
            string screen = GameHarness.Run("screen");
            for (int level = 1; level <= 5; level++)
            {
                Assert.Contains("Level" + level + ": " + level, screen);
            }
        }

        [Fact]
        public void EmptyNonNumericAndOutOfRangeInputShowTheErrorAndJumpNowhere()
        {
            GameHarness.Start();
            OpenPanel();
            // Each input hits a different rejection: empty, non-numeric, above 25 and negative.
            // The conditional picks the expected message: empty and "abc" each have their own
            // text, and both numbers get the 1-to-25 range text.
            foreach (string input in new[] { "", "abc", "26", "-3" })
            {
                string screen = GameHarness.Run("type JumpLevelInput " + input, "screen");
                Assert.Contains(input == "" ? "JumpError: 输入的关卡不能为空" : input == "abc" ? "关卡数<color=#FF5368><size=48>不是整数" : "输入范围是<color=#FF5368><size=48>1 到 25",
                    screen);
                // After a rejected Jump both forms stay open, levelIndex keeps -1 and the UI level
                // index stays 1.
                GameHarness.Run("click Jump", "wait 1");
                Assert.True(GameHarness.IsOpen("GMForm") && GameHarness.IsOpen("HomeForm"));
                Assert.Equal(-1, EvdeRia.Game.instance.levelIndex);
                Assert.Equal(1, GameEntry.User.GetLevelIndexForUI());
            }
            // None of the rejected inputs may log a completion.
            Assert.DoesNotContain(UnityEngine.Debug.Lines, line => line.Contains("progression:Complete"));
        }
    }
}
