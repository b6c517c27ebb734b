/*
 * Wraps the native ad layer in a Unity component. Requests such as init, banner, interstitial,
 * video, back key and policy pages are passed straight to AdsAndroid. String callbacks go the
 * other way and become C# events: each is parsed with Util.DataParse, its "code" value is read,
 * and if that value is non-empty it is raised on VideoPlayOver, AdsCallBack or BackPressed.
 * ShowVideoAds sets TimeModule.IsLookVideo and the Android reward callback clears it, so the
 * unscaled reportTimer stops counting while a video plays. Each frame, Update advances
 * reportTimer, which reports play time through AppUserAndroid.OnDuration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NORROTIX
{
    /// <summary>
    /// 广告管理器
    /// </summary>
    public class AdsManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so the component that wakes last is the one held here.
        /// </summary>
        public static AdsManager Instance;
        /// <summary>
        /// Dictionary key that all three parsers read; if it is missing or its value is empty, the
        /// callback is dropped and no event is raised.
        /// </summary>
        static string VideoCallBackCode = "code";


        /// <summary>
        /// Explicit accessors over a private delegate field; subscribers receive only the code
        /// string, not the whole parsed dictionary.
        /// </summary>
        public event Action<string> VideoPlayOver
        {
            add { m_VideoPlayOver += value; }
            remove { m_VideoPlayOver -= value; }
        }

        private Action<string> m_VideoPlayOver;

        /// <summary>
        /// The second argument tells subscribers which ad kind and phase produced the code, because
        /// nine callbacks share this one event.
        /// </summary>
        public event Action<string, EAdsCallBack> AdsCallBack
        {
            add { adsCallBack += value; }
            remove { adsCallBack -= value; }
        }

        private Action<string, EAdsCallBack> adsCallBack;

        public event Action<string> BackPressed
        {
            add { onBackPressed += value; }
            remove { onBackPressed -= value; }
        }

        private Action<string> onBackPressed;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// 初始化广告sdk
        /// </summary>
        public void InitAdsSdk(bool splash = true, bool banner = true, bool interstitial = true, bool video = true)
        {
            Debug.Log(string.Format("初始化广告SDK：splash=[{0}] banner=[{1}] interstitial=[{2}] video=[{3}]", splash, banner, interstitial, video));
            // Only logs the flags and forwards them; no state is kept here.
            AdsAndroid.InitAdsSdk(splash, banner, interstitial, video);
        }

        /// <summary>
        /// 返回键
        /// </summary>
        public void OnBackPressed()
        {
            AdsAndroid.OnBackPressed();
        }

        /// <summary>
        /// 获取业务渠道
        /// </summary>
        public string GetAppChannel()
        {
            return AdsAndroid.GetAppChannel();
        }

        /// <summary>
        /// 获取游戏版号
        /// </summary>
        public string GetGameBanhao()
        {
            return AdsAndroid.GetGameBanhao();
        }

        /// <summary>
        /// 跳转到隐私政策页面
        /// </summary>
        public void JumpToPrivacyPolicyView()
        {
            AdsAndroid.JumpToPrivacyPolicyView();
        }

        /// <summary>
        /// 跳转到用户协议页面
        /// </summary>
        public void JumpToUserAgreementView()
        {
            AdsAndroid.JumpToUserAgreementView();
        }

        /// <summary>
        /// 显示横幅广告
        /// </summary>
        /// <param name="pos">0屏幕下垂直居中，1屏幕上垂直居中，2屏幕左侧垂直居中，3屏幕右侧垂直居中，4屏幕左下角，5屏幕右下角，6屏幕左上角，7屏幕右上角</param>
        public void ShowBanner(int pos = 1)
        {
            AdsAndroid.ShowBanner(pos);
        }

        /// <summary>
        /// 隐藏横幅广告
        /// </summary>
        public void HideBanner()
        {
            AdsAndroid.HideBanner();
        }

        /// <summary>
        /// 显示插屏广告
        /// </summary>
        public void ShowInters()
        {
            AdsAndroid.ShowInters();
        }

        /// <summary>
        /// 显示插屏广告
        /// </summary>
        public void ShowInters(string slotId)
        {
            AdsAndroid.ShowInters(slotId);
        }

        /// <summary>
        /// 设置插屏广告间隔时间
        /// </summary>
        public void SetTimeInterval(int time)
        {
            AdsAndroid.SetTimeInterval(time);
        }

        /// <summary>
        /// 展示视频广告
        /// </summary>
        public void ShowVideoAds()
        {
            // The flag is set before the video is requested, so unscaled LoopTimerData instances
            // stop counting from this frame on.
            TimeModule.IsLookVideo = true;
            AdsAndroid.ShowVideoAds();
        }

        public bool IsVideoReady()
        {
            return AdsAndroid.IsVideoReady();
        }

        /// <summary>
        /// 看视频广告正常播放完成回调
        /// </summary>
        public void onVideoRewardedCallback(string data)
        {
            // The flag is cleared before parsing, so it resets even when the callback carries no
            // usable code.
            TimeModule.IsLookVideo = false;

            DataParse(Util.DataParse(data));
        }

        public void onVideoRewardedCallbackIOS(string data)
        {
            // Goes through the same parser as the Android callback but leaves
            // TimeModule.IsLookVideo unchanged.
            DataParse(Util.DataParse(data));
        }

        private void DataParse(Dictionary<string, object> dic)
        {
            Debug.Log("解析的dic为:" + dic);

            // Example: data that parses to {"code": "1"} gives videoCode "1" and raises
            // VideoPlayOver("1"). Without the key, videoCode is "" and the method logs and
            // returns. With no subscribers, the ?. call does nothing.
            var videoCode = dic.ContainsKey(VideoCallBackCode)
                ? dic[VideoCallBackCode].ToString()
                : "";
            Debug.Log("广告回调Code: " + videoCode);
            if (videoCode.Length == 0)
            {
                Debug.Log("callback data invalid");
                return;
            }

            m_VideoPlayOver?.Invoke(videoCode);
        }

        public void onSplashShowCallback(string data)
        {
            // The nine splash, banner and interstitial entry points differ only in the
            // EAdsCallBack tag they pass on.
            DataParseAdsCallback(Util.DataParse(data), EAdsCallBack.onSplashShowCallback);
        }

        public void onSplashCloseCallback(string data)
        {
            DataParseAdsCallback(Util.DataParse(data), EAdsCallBack.onSplashCloseCallback);
        }

        public void onSplashClickCallback(string data)
        {
            DataParseAdsCallback(Util.DataParse(data), EAdsCallBack.onSplashClickCallback);
        }

        public void onBannerShowCallback(string data)
        {
            DataParseAdsCallback(Util.DataParse(data), EAdsCallBack.onBannerShowCallback);
        }

        public void onBannerCloseCallback(string data)
        {
            DataParseAdsCallback(Util.DataParse(data), EAdsCallBack.onBannerCloseCallback);
        }

        public void onBannerClickCallback(string data)
        {
            DataParseAdsCallback(Util.DataParse(data), EAdsCallBack.onBannerClickCallback);
        }

        public void onInterstitialShowCallback(string data)
        {
            DataParseAdsCallback(Util.DataParse(data), EAdsCallBack.onInterstitialShowCallback);
        }

        public void onInterstitialCloseCallback(string data)
        {
            DataParseAdsCallback(Util.DataParse(data), EAdsCallBack.onInterstitialCloseCallback);
        }

        public void onInterstitialClickCallback(string data)
        {
            DataParseAdsCallback(Util.DataParse(data), EAdsCallBack.onInterstitialClickCallback);
        }

        private void DataParseAdsCallback(Dictionary<string, object> dic, EAdsCallBack eAdsCallBack)
        {
            // Same "code" extraction and empty-value rejection as DataParse, but the result is
            // raised on adsCallBack together with the tag.
            var videoCode = dic.ContainsKey(VideoCallBackCode)
                ? dic[VideoCallBackCode].ToString()
                : "";
            Debug.Log($"{eAdsCallBack}广告回调Code: " + videoCode);
            if (videoCode.Length == 0)
            {
                Debug.Log("callback data invalid");
                return;
            }

            adsCallBack?.Invoke(videoCode, eAdsCallBack);
        }

        public void onBackPressedCallback(string data)
        {
            // The Android and iOS back-key entry points share this parser and raise the same
            // event.
            DataParseBackPressedCallback(Util.DataParse(data));
        }

        public void onBackPressedCallbackIOS(string data)
        {
            DataParseBackPressedCallback(Util.DataParse(data));
        }

        private void DataParseBackPressedCallback(Dictionary<string, object> dic)
        {
            Debug.Log("解析的PressedCallbackdic为:" + dic);

            var backCode = dic.ContainsKey(VideoCallBackCode)
                ? dic[VideoCallBackCode].ToString()
                : "";
            Debug.Log("PressedCallback Code: " + backCode);
            if (backCode.Length == 0)
            {
                Debug.Log("callback data invalid");
                return;
            }

            onBackPressed?.Invoke(backCode);
        }

        /// <summary>
        /// 间隔上报游戏运行时长
        /// </summary>
        private LoopTimerData reportTimer;

        void Start()
        {
            // Each time Timer reaches SdkDefine.ReportIntervalTimes seconds, OnDuration receives
            // LoopSteepTime, not the exact elapsed time. UseTimeScale keeps its default of false,
            // so unscaled time is counted.
            reportTimer = new LoopTimerData(time => AppUserAndroid.OnDuration("gaming", "", time)) { LoopSteepTime = SdkDefine.ReportIntervalTimes };
        }

        void Update()
        {
            // Both deltas are passed and LoopTimerData picks one. Since UseTimeScale is false
            // here, unscaled time is used and frames during a video are skipped.
            reportTimer.AddTimes(Time.deltaTime, Time.unscaledDeltaTime);
            // Check runs after the add, so a threshold crossed this frame fires this frame; any
            // overshoot past the step is discarded when Timer resets to 0.
            reportTimer.Check();
        }
    }
}
