// Stand-in for the game's Java ad and user SDK plug-in (Android class com.norrotix.plug.unity.NORROTIXPlug): answers each call from its arguments; ads asked to show report back as shown/closed (a rewarded video as watched; the next one is ready VideoLoadSeconds later), user requests through the matching on... callback, via UnitySendMessage to the "AdsManager" / "AppUserManager" objects with a {"code":...} style JSON.
using UnityEngine;

namespace JavaPlugins
{
    [AndroidJavaStandIn("com.norrotix.plug.unity.NORROTIXPlug")]
    public class NORROTIXPlug
    {
        const string AdsObject = "AdsManager";
        const string UserObject = "AppUserManager";
        const string Done = "{\"code\":\"0\"}";
        const string UserInfo = "{\"code\":\"0\",\"userId\":\"10001\",\"nickName\":\"Player\"}";

        /// <summary>Stand-in only: the channel getChannel answers ("oppo", the store channel the home form shows MoreGameBtn for).</summary>
        public static string Channel = "oppo";

        /// <summary>Seconds the next rewarded video takes to load after one was shown (until then isVideoReady is false).</summary>
        public const float VideoLoadSeconds = 2f;
        static float s_VideoReadyAt;

        static void Send(string objectName, string method, string json)
        {
            Debug.Log("[Java] callback " + objectName + "." + method + "(" + json + ")");
            AndroidJavaObject.UnitySendMessage(objectName, method, json);
        }

        // ---- ads ----

        public static void initNORROTIX(bool splash, bool banner, bool interstitial, bool video)
        {
            s_VideoReadyAt = Time.time;
            if (splash)
            {
                Send(AdsObject, "onSplashShowCallback", Done);
                Send(AdsObject, "onSplashCloseCallback", Done);
            }
        }

        public static void onBackPressed()
        {
            Send(AdsObject, "onBackPressedCallback", Done);
        }

        public static string getChannel()
        {
            return Channel;
        }

        public static string getGameBanhao()
        {
            return "";
        }

        public static void jumpToPrivacyPolicyView()
        {
        }

        public static void jumpToUserAgreementView()
        {
        }

        public static void showBanner(int pos)
        {
            Send(AdsObject, "onBannerShowCallback", Done);
        }

        public static void hideBanner()
        {
        }

        public static void showInters()
        {
            Send(AdsObject, "onInterstitialShowCallback", Done);
            Send(AdsObject, "onInterstitialCloseCallback", Done);
        }

        public static void showInters(string slotId)
        {
            showInters();
        }

        public static void setTimeInterval(int time)
        {
        }

        /// <summary>The video is watched to the end: code 0, the game's reward code runs.</summary>
        public static void playVideoAds()
        {
            s_VideoReadyAt = Time.time + VideoLoadSeconds;
            Send(AdsObject, "onVideoRewardedCallback", Done);
        }

        public static bool isVideoReady()
        {
            return Time.time >= s_VideoReadyAt;
        }

        // ---- user ----

        public static void login()
        {
            Send(UserObject, "onLoginSuccessCallback", UserInfo);
        }

        public static void switchLogin()
        {
            Send(UserObject, "onSwitchLoginSuccessCallback", UserInfo);
        }

        public static string getLoginUserInfo()
        {
            return UserInfo;
        }

        public static void overrideUserInfo()
        {
        }

        public static bool isLocationInEea()
        {
            return false;
        }

        public static void showGDPRDialogInGame()
        {
        }

        public static void jumpLeisureSubject()
        {
        }

        /// <summary>No word is sensitive: the text comes back as given.</summary>
        public static string checkSensitiveWord(string str)
        {
            return str;
        }

        /// <summary>No online parameters are served.</summary>
        public static string getOnlineParamByKey(string key)
        {
            return "";
        }

        public static void goEvaluate()
        {
        }

        public static void goFeedBack()
        {
        }

        /// <summary>100: organic install.</summary>
        public static int getOrganicInstall()
        {
            return 100;
        }

        public static int getABChannelId()
        {
            return 0;
        }

        public static void onEvent(string eventId, string label, int count)
        {
        }

        public static void onEventOnlyOnce(string eventId, string label, int count)
        {
        }

        public static void onDuration(string eventId, string label, int time)
        {
        }

        public static void onNewEvent(string eventId, string jsonProperties)
        {
        }

        public static void onNewEventOnlyOnce(string eventId, string jsonProperties)
        {
        }

        public static void showEligibleAgeAlertStatic()
        {
        }

        /// <summary>0: no under-age limit.</summary>
        public static int getUnderAgeLimitLevelStatic()
        {
            return 0;
        }
    }
}
