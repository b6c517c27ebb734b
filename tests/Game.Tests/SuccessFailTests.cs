/*
 * Ends a round through the harness and checks the success and fail forms, their buttons, and the
 * home screen that follows. Key N leads to SuccessForm and key R to FailForm. Find reads widgets
 * by GameObject name across every loaded form, and EngineLoop.Tick steps single frames.
 * AssertHomeOnLevel is the shared check once a form has left: it waits for a new GameBase and
 * player, checks the loaded scene, level and home progress bar, then taps to start the round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvdeRia;
using Launcher;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Success (success form, loading form, next level) and fail (fail form: retry, video skip, no video).
    /// </summary>
    public class SuccessFailTests
    {
        private static T Find<T>(string name) where T : Component
        {
            // The first widget with that name in any loaded form is returned. First throws if
            // there is none, so a missing widget fails the test.
            return EvdeRia.GameEntry.UI.GetAllLoadedUIForms().SelectMany(form => form.gameObject.GetComponentsInChildren<T>())
                .First(c => c.gameObject.name == name);
        }

        private static int Diamonds
        {
            get { return EvdeRia.GameEntry.User.GetDiamond(); }
        }

        /// <summary>
        /// The level loaded again and home is back on it (a fresh game and player).
        /// </summary>
        private static void AssertHomeOnLevel(int level, GameBase before)
        {
            // The check waits up to 10 seconds of game time for a CurrentGame different from the
            // old round, a player and an open home form.
            Assert.True(LevelFixture.TickUntil(() => EvdeRia.Game.instance.CurrentGame != before && LevelFixture.Player != null && GameHarness.IsOpen("HomeForm"), 10f), "home did not come back with the level loaded");
            Assert.True(EvdeRia.GameEntry.Scene.SceneIsLoaded(AssetUtility.GetSceneAsset("Level" + level)));
            Assert.Equal(level, EvdeRia.GameEntry.User.GetLevelIndexForUI());
            // The bar fills by position within a block of five levels: level 1 gives 0, level 2
            // gives 0.2 and level 6 gives 0. It is compared to three decimals.
            Assert.Equal((level - 1) % 5 / 5f, Find<Image>("HomeLevelProgress").fillAmount, 3);
            Assert.DoesNotContain("SuccessForm", GameHarness.Run("screen"));
            // The new round starts with a tap.
            GameHarness.Run("tap", "wait 1");
            Assert.False(GameHarness.IsOpen("HomeForm"));
        }

        [Fact]
        public void WinThenDiamondButtonAddsTheLevelsDiamondsOnceAndHomeShowsTheNextLevel()
        {
            LevelFixture.StartLevel();
            GameHarness.Run("tap", "wait 1");
            // Seven diamonds are collected this run, so the success form should offer 7.
            EvdeRia.GameEntry.GameData.AddPlayerDiamondThisTime(7);
            GameBase round = EvdeRia.Game.instance.CurrentGame;

            // Clicking diamondBtn right after the win reports "not found", because the button is
            // not there yet. The level text already shows the next level, and nothing is paid, so
            // the diamond counter still reads 0.
            string screen = GameHarness.Run("key N", "click diamondBtn", "screen");
            Assert.Contains("form SuccessForm", screen);
            Assert.Contains("not found: diamondBtn", screen);
            Assert.Contains("levelText: 第2关", screen);
            Assert.Contains("success_Get: 7", screen);
            Assert.Contains("diamondText: 0", screen);

            GameHarness.Run("wait 2");
            Button diamondBtn = Find<Button>("diamondBtn");
            // Two diamond clicks and a video click after it must still pay only once, giving 7.
            diamondBtn.Click();
            diamondBtn.Click();
            Find<Button>("VideoBtn").Click();
            // One step tick lets the clicks take effect, after which the loading form is open.
            EngineLoop.Tick(Commands.Step);
            Assert.Equal(7, Diamonds);
            Assert.True(GameHarness.IsOpen("LoadingForm"));

            Assert.Contains("diamondText: 7", GameHarness.Run("wait 1", "screen"));
            AssertHomeOnLevel(2, round);
            Assert.Equal(7, Diamonds);
        }

        [Fact]
        public void PointerSwingsThroughTheMultiplierZonesAndTheVideoPaysTheShownMultiplier()
        {
            GameHarness.Start();
            EvdeRia.GameEntry.GameData.AddPlayerDiamondThisTime(10);
            GameHarness.Run("key N");
            Transform pointer = Find<RectTransform>("Pointer");
            TMPro.TextMeshProUGUI multiple = Find<TMPro.TextMeshProUGUI>("success_multiple");
            // localEulerAngles.z lies in [0, 360). Values above 180 are mapped to negatives, so
            // 350 reads as −10.
            Func<float> angle = () => pointer.localEulerAngles.z > 180f ? pointer.localEulerAngles.z - 360f : pointer.localEulerAngles.z;

            // Zone edges 3.1, 8.45, 12.8 (and 17.1) degrees either side of the middle: x5, x4, x3, x2.
            HashSet<int> seen = new HashSet<int>();
            float last = float.NaN;
            // For 70 frames the shown multiplier must match the pointer's zone. The pointer must
            // move every frame and stay within 17 degrees.
            for (int frame = 0; frame < 70; frame++)
            {
                EngineLoop.Tick(Commands.Step);
                float a = Math.Abs(angle());
                // For example, 10 degrees lies between 8.45 and 12.8, so the expected multiplier
                // is x3.
                int expected = a < 3.1f ? 5 : a < 8.45f ? 4 : a < 12.8f ? 3 : 2;
                Assert.Equal("x" + expected, multiple.text);
                Assert.NotEqual(last, angle());
                Assert.True(a <= 17f);
                last = angle();
                seen.Add(expected);
            }
            // Within the 70 frames every zone from x2 to x5 is visited.
            Assert.Equal(new[] { 2, 3, 4, 5 }, seen.OrderBy(m => m));

            // A video that fails (the SDK reports a non-zero code) pays nothing and the pointer swings on.
            AndroidJavaObject.UnitySendMessage("AdsManager", "onVideoRewardedCallback", "{\"code\":\"1\"}");
            Find<Button>("VideoBtn").Click();
            GameHarness.Run("wait 2.5");
            Assert.Equal(0, Diamonds);
            Assert.NotEqual(last, angle());
            Assert.True(GameHarness.IsOpen("SuccessForm"));

            // A watched video pays the diamonds times the multiplier shown when it was pressed.
            int shown = int.Parse(multiple.text.Substring(1));
            Find<Button>("VideoBtn").Click();
            GameHarness.Run("wait 1");
            // The video pays 10 diamonds times that multiplier and freezes the shown text.
            Assert.Equal(10 * shown, Diamonds);
            Assert.Equal("x" + shown, multiple.text);
            // The form closes two seconds later without paying again.
            GameHarness.Run("wait 2");
            Assert.False(GameHarness.IsOpen("SuccessForm"));
            Assert.Equal(10 * shown, Diamonds);
        }

        [Fact]
        public void FailCountsDownThenRetryReplaysTheLevelAndAVideoSkipsIt()
        {
            LevelFixture.StartLevel();
            GameHarness.Run("tap", "wait 1");
            Assert.False(GameHarness.IsOpen("HomeForm"));
            GameBase round = EvdeRia.Game.instance.CurrentGame;

            // Right after a loss the retry button is not there yet, and the form shows level 1
            // with no diamonds.
            string screen = GameHarness.Run("key R", "click retyrBtn", "screen");
            Assert.Contains("form FailForm", screen);
            Assert.Contains("not found: retyrBtn", screen);
            Assert.Contains("levelText: 第1关", screen);
            Assert.Contains("diamondText: 0", screen);
            Image mask = Find<Image>("CountDownMask");
            // The countdown mask is partway through its fill.
            Assert.InRange(mask.fillAmount, 0.1f, 0.95f);
            GameHarness.Run("wait 2", "click retyrBtn");
            // After the wait the retry button exists, and pressing it empties the mask.
            Assert.Equal(0f, mask.fillAmount);
            // Retry replays level 1.
            AssertHomeOnLevel(1, round);

            round = EvdeRia.Game.instance.CurrentGame;
            Assert.DoesNotContain("not found", GameHarness.Run("key R", "click videoBtn"));
            // The video skip moves on to level 2.
            AssertHomeOnLevel(2, round);
        }

        [Fact]
        public void SkipWithNoVideoReadyShowsTheToastAndLetsThePlayerTryAgain()
        {
            GameHarness.Start();
            GameHarness.Run("key R");
            // A video just shown: the SDK has no next one ready for a while.
            EvdeRia.GameEntry.AD.PlayVideo(null, "");
            GameHarness.Run("wait 0.5");
            // The log is cleared so the assertions below see only the click's lines.
            Debug.Lines.Clear();

            GameHarness.Run("click videoBtn");
            // With no video ready the toast is shown and no ad plays. The fail form stays open and
            // the level is unchanged.
            Assert.Contains(Debug.Lines, line => line.Contains("Utils.ShowToast(\"暂无视频，请稍后再试\", 1)"));
            Assert.DoesNotContain(Debug.Lines, line => line.Contains("playVideoAds"));
            Assert.True(GameHarness.IsOpen("FailForm"));
            Assert.Equal(1, EvdeRia.GameEntry.User.GetLevelIndexForUI());

            // Two seconds later a video is ready: the skip plays it and loads the Level2 scene.
            GameHarness.Run("wait 2", "click videoBtn");
            Assert.Contains(Debug.Lines, line => line.Contains("playVideoAds"));
            Assert.Equal(2, EvdeRia.GameEntry.User.GetLevelIndexForUI());
            Assert.Contains(Debug.Lines, line => line.Contains("Level2.unity"));
        }
    }
}
