// Ads and analytics, through the launch scene the launcher builds.
using System;
using System.IO;
using System.Linq;
using EvdeRia;
using Launcher;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Checks the ad component and GameAnalytics reporting end to end, using only the text the
    /// engine's Debug log collected, because the SDK plug calls and analytics events show up there
    /// as logged lines. Each test starts a fresh launch scene and drives it with the launcher's
    /// typed commands. The first follows a level success and a failure through banner and
    /// interstitial events, then a direct interstitial and two rewarded-video attempts. The second
    /// turns the ad component's Open flag off before any frame runs. The third checks the
    /// progression events.
    /// </summary>
    public class AdsAnalyticsTests
    {
        /// <summary>
        /// The match is by substring, so a pattern that ends at "DBT:" passes whatever scene name
        /// follows it.
        /// </summary>
        private static bool Logged(string text)
        {
            return Debug.Lines.Any(line => line.Contains(text));
        }

        [Fact]
        public void BannerInterstitialsAndRewardedVideoGoThroughTheSdkAndReachAnalytics()
        {
            GameHarness.Start();
            Assert.True(Logged("[GameAnalytics] ad:Show:Video:DBT:"));
            GameHarness.Run("wait 8", "key N");
            Assert.True(Logged("NORROTIXPlug.showBanner(0)"));
            Assert.True(Logged("[GameAnalytics] ad:Show:Banner:DBT:"));
            Assert.True(Logged("[GameAnalytics] ad:Show:Interstitial:DBT:Game_Success"));
            GameHarness.Run("key R");
            Assert.True(Logged("[GameAnalytics] ad:Show:Interstitial:DBT:Game_Fail"));
            // The interstitial's result reaches the callback only after time has run, so the scene
            // name is read after the short wait.
            ADResult closed = null;
            GameEntry.AD.ShowInterstitial(new ADResultCallbacks(r => closed = r), "Test_Inter");
            GameHarness.Run("wait 0.1");
            Assert.Equal("Test_Inter", closed.Scene);

            // A rewarded video's Show only starts the timer; it is sent once, at Close.
            ADResult result = null;
            // This Show event is fired by hand before the play; the single-line check below shows
            // that this event alone did not send a Show line.
            GameEntry.Event.Fire(this, new MLADEvent(MLADType.RewardedVideo, MLADAction.Show, new ADResult(0, "", -1, "Test_Video"), "Test_Video"));
            Assert.True(GameEntry.AD.PlayVideo(new ADResultCallbacks(r => result = r), "Test_Video"));
            // PlayVideo has accepted the request, but the callback has not run yet; the result
            // arrives only after frames tick.
            Assert.Null(result);
            GameHarness.Run("wait 0.1");
            Assert.True(Logged("NORROTIXPlug.playVideoAds()"));
            Assert.Equal(0, result.Code);
            Assert.Equal("Test_Video", result.Scene);
            Assert.True(Logged("[GameAnalytics] ad:RewardReceived:RewardedVideo:DBT:Test_Video"));
            Assert.Single(Debug.Lines, line => line.Contains("ad:Show:RewardedVideo:DBT:Test_Video"));

            // The next video is still loading: no callback, a FailedShow event instead.
            result = null;
            // The video that just played is not ready again, so PlayVideo turns the request down
            // and returns false.
            Assert.False(GameEntry.AD.PlayVideo(new ADResultCallbacks(r => result = r), "Test_Video"));
            GameHarness.Run("wait 0.1");
            Assert.Null(result);
            Assert.True(Logged("[GameAnalytics] ad:FailedShow:RewardedVideo:DBT:Test_Video"));
        }

        [Fact]
        public void WithOpenOffEveryAdCallDoesNothingAndReturnsFalse()
        {
            // Open must be off before the first frame ticks, so the scene is built by hand rather
            // than through GameHarness.Start, which ticks frames first; the later check that no
            // initNORROTIX line was logged depends on this.
            EngineLoop.Reset();
            UnityGameFramework.Runtime.GameEntry.Shutdown();
            LaunchScene.Build(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
            UnityGameFramework.Runtime.GameEntry.GetComponent<ADComponent>().Open = false;
            GameHarness.Run("wait 2");
            Assert.True(GameHarness.IsOpen("HomeForm"));

            bool called = false;
            // All three callback slots set the same flag, so a call through any one of them fails
            // the test.
            ADResultCallbacks callbacks = new ADResultCallbacks(r => called = true, r => called = true, r => called = true);
            Assert.False(GameEntry.AD.IsVideoReady());
            Assert.False(GameEntry.AD.PlayVideo(callbacks, "Test_Video"));
            GameEntry.AD.ShowInterstitial(callbacks, "Test_Inter");
            GameEntry.AD.ShowBanner(ADBannerPlace.Bottom, callbacks);
            GameEntry.AD.ShowSplash(callbacks);
            GameHarness.Run("wait 8", "key N");
            Assert.False(called);
            Assert.False(Logged("NORROTIXPlug.initNORROTIX"));
            // The "show" prefix also matches showBanner and any other show call.
            Assert.False(Logged("NORROTIXPlug.show"));
            Assert.False(Logged("NORROTIXPlug.playVideoAds"));
            Assert.False(Logged("[GameAnalytics] ad:"));
        }

        [Fact]
        public void LevelStartSuccessAndFailReachGameAnalytics()
        {
            GameHarness.Start();
            Assert.True(Logged("[GameAnalytics] progression:Start:Level1:0"));
            GameHarness.Run("key N");
            Assert.True(Logged("[GameAnalytics] progression:Complete:Level1:0"));
            // The level number has moved on after the success, so the failure is reported for
            // Level2.
            GameHarness.Run("key R");
            Assert.True(Logged("[GameAnalytics] progression:Fail:Level2:0"));
        }
    }
}
