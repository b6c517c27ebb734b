// User SDK bridge and reports; native vibrations and toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using EvdeRia;
using LitJson;
using NORROTIX;
using NORROTIX.NewReport.JsonProperties;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UserSdkTests
    {
        /// <summary>
        /// This is true if any line logged so far contains the text.
        /// </summary>
        private static bool Logged(string text)
        {
            return Debug.Lines.Any(line => line.Contains(text));
        }

        [Fact]
        public void AppUserManagerRequestsReachThePlugInAndItsCallbacksRaiseTheEvents()
        {
            GameHarness.Start();
            AppUserManager user = AppUserManager.Instance;
            // Each call is paired with the Java method text it must log. Some calls also check
            // what the stubbed plug-in returns: user info with a userId, not in the EEA, organic
            // install 100, and the word passed back unchanged.
            var calls = new (Action call, string java)[]
            {
                (() => user.Login(), "login()"), (() => user.SwitchLogin(), "switchLogin()"),
                (() => Assert.Contains("userId", user.GetLoginUserInfo()), "getLoginUserInfo()"),
                (() => user.OverrideUserInfo(), "overrideUserInfo()"), (() => Assert.False(user.IsLocationInEea()), "isLocationInEea()"),
                (() => user.ShowGDPRDialogInGame(), "showGDPRDialogInGame()"), (() => user.JumpLeisureSubject(), "jumpLeisureSubject()"),
                (() => Assert.Equal("word", user.CheckSensitiveWord("word")), "checkSensitiveWord(\"word\")"),
                (() => user.GetOnlineParamByKey("key"), "getOnlineParamByKey(\"key\")"),
                (() => user.GoEvaluate(), "goEvaluate()"), (() => user.GoFeedBack(), "goFeedBack()"),
                (() => Assert.Equal(100, user.GetOrganicInstall()), "getOrganicInstall()"), (() => user.GetABChannelId(), "getABChannelId()"),
                (() => user.OnEvent("e", "l", 2), "onEvent(\"e\", \"l\", 2)"), (() => user.OnEventOnlyOnce("e", "l", 1), "onEventOnlyOnce(\"e\", \"l\", 1)"),
                (() => user.OnDuration("e", "l", 5), "onDuration(\"e\", \"l\", 5)"), (() => user.OnNewEvent("e", "{}"), "onNewEvent(\"e\", \"{}\")"),
                (() => user.OnNewEventOnlyOnce("e", "{}"), "onNewEventOnlyOnce(\"e\", \"{}\")"),
                (() => user.ShowEligibleAgeAlertStatic(), "showEligibleAgeAlertStatic()"),
                (() => user.GetUnderAgeLimitLevelStatic(), "getUnderAgeLimitLevelStatic()"),
            };
            // Events are collected in the order they are raised, so their order is checked as
            // well.
            List<string> events = new List<string>();
            user.LoginSuccessCallback += data => events.Add("LoginSuccess " + data);
            user.LoginFaildCallback += data => events.Add("LoginFaild " + data);
            user.SwitchLoginSuccessCallback += data => events.Add("SwitchLoginSuccess " + data);
            user.SwitchLoginFaildCallback += data => events.Add("SwitchLoginFaild " + data);
            foreach (var (call, java) in calls)
            {
                call();
                // The Java text is the failure message, so a missing call is named in the output.
                Assert.True(Logged("[Java] com.norrotix.plug.unity.NORROTIXPlug." + java), java);
            }
            foreach (string method in new[] { "onLoginFaildCallback", "onLoginSuccessCallbackIOS", "onLoginFaildCallbackIOS",
                "onSwitchLoginFaildCallback", "onSwitchLoginSuccessCallbackIOS", "onSwitchLoginFaildCallbackIOS" })
            {
                // Each message carries its own method name as data, so every event shows which
                // callback raised it.
                AndroidJavaObject.UnitySendMessage("AppUserManager", method, method);
            }
            // The wait lets the sent messages be delivered before the events are read.
            GameHarness.Run("wait 0.1");
            string info = user.GetLoginUserInfo();
            // The first two events come from the Login and SwitchLogin requests and carry the
            // login user info. After them, the Android and iOS callback names raise the same
            // success and fail events.
            Assert.Equal(new[]
            {
                "LoginSuccess " + info, "SwitchLoginSuccess " + info,
                "LoginFaild onLoginFaildCallback", "LoginSuccess onLoginSuccessCallbackIOS", "LoginFaild onLoginFaildCallbackIOS",
                "SwitchLoginFaild onSwitchLoginFaildCallback", "SwitchLoginSuccess onSwitchLoginSuccessCallbackIOS",
                "SwitchLoginFaild onSwitchLoginFaildCallbackIOS",
            }, events);
        }

        [Fact]
        public void ReportsBecomeFlatJsonOfStringsIncludingUnsetFields()
        {
            GameHarness.Start();
            game_start report = Activator.CreateInstance<game_start>();
            report.game_name = "Bag";
            report.mode_name = "Normal";
            report.mode_level = 3;
            // The report's fields are written as flat JSON properties, which the next line hands
            // to OnNewEvent.
            string json = ReportHelper.ToNewReportJsonProperties(report);
            AppUserManager.Instance.OnNewEvent(report.GetEventKey(), json);
            Assert.True(Logged("NORROTIXPlug.onNewEvent(\"game_start\", \"" + json + "\")"));
            JsonData data = JsonMapper.ToObject(json);
            // Every value, numbers included, must be a JSON string.
            Assert.All(data.Keys, key => Assert.True(data[key].IsString, key));
            Assert.Equal("Normal", (string)data["mode_name"]);
            Assert.Equal("3", (string)data["mode_level"]);
            // The unset int mode_level_score reads "0", and the unset string activity_name is left
            // out, leaving 12 keys.
            Assert.Equal("0", (string)data["mode_level_score"]);
            Assert.Equal("Bag", (string)data["game_name"]);
            Assert.False(data.ContainsKey("activity_name"));
            Assert.Equal(12, data.Count);

            // Unset strings are left out (also the last property: no trailing comma), unset ints read "0".
            report.ClearProperties();
            // The first 18 characters are {"mode_level":"0", so mode_level comes first once
            // cleared.
            Assert.Equal("{\"mode_level\":\"0\",", ReportHelper.ToNewReportJsonProperties(report).Substring(0, 18));
            // game_name keeps "Bag" after ClearProperties.
            Assert.Equal("Bag", (string)JsonMapper.ToObject(ReportHelper.ToNewReportJsonProperties(report))["game_name"]);
            // A gaming report gives only _duration, a start report gives an empty object, and a
            // null report gives an empty string.
            Assert.Equal("{\"_duration\":\"0\"}", ReportHelper.ToNewReportJsonProperties(Activator.CreateInstance<gaming>()));
            Assert.Equal("{}", ReportHelper.ToNewReportJsonProperties(Activator.CreateInstance<start>()));
            Assert.Equal("", ReportHelper.ToNewReportJsonProperties<start>(null));
            report.game_name = "包 \"1\" \\ 2\n";
            // Quotes, a backslash, a newline and non-ASCII text must survive a round trip through
            // JsonMapper.
            Assert.Equal(report.game_name, (string)JsonMapper.ToObject(ReportHelper.ToNewReportJsonProperties(report))["game_name"]);
        }

        [Fact]
        public void VibrationsAndToastsReachTheJavaPlugInWithTheirPatternsAndTexts()
        {
            GameHarness.Start();
            GameHarness.Run("click shopBtn", "click VideoBtn", "click VideoBtn");
            // The two video clicks in the shop log a [40, 1] vibration and the no-video toast with
            // 0 as its second argument.
            Assert.True(Logged("[Java] com.wanyou.mlunityplugins_v1_0.Utils.Vibrator([40, 1], -1)"));
            Assert.True(Logged("[Java] com.wanyou.mlunityplugins_v1_0.Utils.ShowToast(\"暂无视频，请稍后再试\", 0)"));

            GameEntry.Native.VibrateForBag();
            GameEntry.Native.VibrateForGetable();
            GameEntry.Native.VibrateForObstacle();
            GameEntry.Native.VibrateForPhoto();
            GameEntry.Native.Vibrate(new long[] { 7, 2 }, 0);
            GameEntry.Native.ShowToast("hello", 1);
            // The last six Utils calls are kept, each with the text after "Utils." (six
            // characters).
            string[] calls = Debug.Lines.Where(line => line.Contains("mlunityplugins_v1_0.Utils.")).TakeLast(6)
                .Select(line => line.Substring(line.IndexOf("Utils.") + 6)).ToArray();
            // Bag, getable and obstacle share the [30, 1] pattern, and photo uses [5, 1, 5, 1].
            // These presets pass −1, while the direct Vibrate call passes its own 0.
            Assert.Equal(new[] { "Vibrator([30, 1], -1)", "Vibrator([30, 1], -1)", "Vibrator([30, 1], -1)", "Vibrator([5, 1, 5, 1], -1)",
                "Vibrator([7, 2], 0)", "ShowToast(\"hello\", 1)" }, calls);
        }
    }
}
