// Home screen through HomeForm as the game opens it: settings panel, hidden taps, links.
using System.IO;
using System.Linq;
using EvdeRia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HomeTests
    {
        /// <summary>
        /// Finds a named descendant under the open HomeForm through FindChildByChild and returns
        /// its GameObject, so assertions can read activeSelf directly.
        /// </summary>
        private static GameObject Child(string name)
        {
            return GameHarness.Form<HomeForm>().transform.FindChildByChild(name).gameObject;
        }

        /// <summary>
        /// Sends the same click command the given number of times in one Run call, which is how the
        /// hidden tap counts are reached.
        /// </summary>
        private static void Click(string name, int times)
        {
            GameHarness.Run(Enumerable.Repeat("click " + name, times).ToArray());
        }

        [Fact]
        public void SettingPanelOpensSwapsMusicAndSoundFlagsAndCloses()
        {
            GameHarness.Start();
            // Before Setting is clicked, MusicOn cannot be reached, so the harness answers "not
            // found"; this shows the toggles live inside the closed settings wall.
            Assert.Contains("not found: MusicOn", GameHarness.Run("click MusicOn"));
            GameHarness.Run("click Setting");
            Assert.True(Child("SettingWall").activeSelf);

            // Each On button turns its flag off and swaps itself for the matching Off button.
            // Clicking the Off buttons then turns both flags back on and restores the On buttons.
            GameHarness.Run("click MusicOn");
            Assert.False(EvdeRia.Game.instance.IsMusicOn);
            Assert.False(Child("MusicOn").activeSelf);
            Assert.True(Child("MusicOff").activeSelf);
            GameHarness.Run("click SoundOn");
            Assert.False(EvdeRia.Game.instance.IsSoundOn);
            Assert.True(Child("SoundOff").activeSelf);

            GameHarness.Run("click MusicOff", "click SoundOff");
            Assert.True(EvdeRia.Game.instance.IsMusicOn);
            Assert.True(EvdeRia.Game.instance.IsSoundOn);
            Assert.True(Child("MusicOn").activeSelf && Child("SoundOn").activeSelf);
            Assert.False(Child("MusicOff").activeSelf || Child("SoundOff").activeSelf);

            GameHarness.Run("click CloseSetting");
            Assert.False(Child("SettingWall").activeSelf);
        }

        [Fact]
        public void FiveTapsAddDiamondsRemoveSettingsAndOpenTheLevelPanel()
        {
            GameHarness.Start();
            // Four taps leave diamondText at 0 and the fifth sets it to 100000, so the threshold
            // is exactly five taps.
            Click("diamond", 4);
            Assert.Contains("diamondText: 0", GameHarness.Run("screen"));
            Click("diamond", 1);
            Assert.Contains("diamondText: 100000", GameHarness.Run("screen"));

            // Settings.json in the harness data folder holds the saved settings. After four thame
            // taps it still has the Setting.User key, and the fifth tap removes that key both from
            // the setting store and from the file.
            string settingsFile = Path.Combine(GameHarness.DataFolder, "Settings.json");
            Click("thame", 4);
            Assert.Contains("Setting.User", File.ReadAllText(settingsFile));
            Click("thame", 1);
            Assert.False(EvdeRia.GameEntry.Setting.HasSetting("Setting.User"));
            Assert.DoesNotContain("Setting.User", File.ReadAllText(settingsFile));

            // thameNext follows the same five-tap rule, and the fifth tap opens GMForm.
            Click("thameNext", 4);
            Assert.False(GameHarness.IsOpen("GMForm"));
            Click("thameNext", 1);
            Assert.True(GameHarness.IsOpen("GMForm"));
        }

        [Fact]
        public void HomeLinksReachTheSdkAndTheChannelDecidesMoreGames()
        {
            GameHarness.Start();
            Assert.True(Child("MoreGameBtn").activeSelf);
            // Each home link must produce one exact Debug line naming the NORROTIXPlug method it
            // calls on the Java side.
            GameHarness.Run("click PrivacyText", "click UserAgreementText", "click ageTip", "click MoreGameBtn");
            foreach (string call in new[] { "jumpToPrivacyPolicyView()", "jumpToUserAgreementView()", "showEligibleAgeAlertStatic()", "jumpLeisureSubject()" })
            {
                Assert.Contains(Debug.Lines, line => line == "[Java] com.norrotix.plug.unity.NORROTIXPlug." + call);
            }

            // Channel is static, so later tests would see this value; finally restores "oppo" even
            // if an assertion fails. After a restart with this channel, MoreGameBtn is inactive
            // and a click cannot find it.
            JavaPlugins.NORROTIXPlug.Channel = "huawei";
            try
            {
                GameHarness.Start();
                Assert.False(Child("MoreGameBtn").activeSelf);
                Assert.Contains("not found: MoreGameBtn", GameHarness.Run("click MoreGameBtn"));
            }
            finally
            {
                JavaPlugins.NORROTIXPlug.Channel = "oppo";
            }
        }
    }
}
