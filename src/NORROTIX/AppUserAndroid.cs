/*
 * Forwards login, user info, region and age checks, online parameters, store and feedback jumps,
 * and analytics events to static methods of the Java class named by SdkDefine.AdsClassName. It
 * keeps its own lazily created AndroidJavaObject. That object is separate from the one in
 * AdsAndroid, though both are built from the same class name. Every method calls through the
 * JavaClass getter. Results come back as the raw string, int or bool the Java method returns, with
 * no parsing here. The event methods pass ids, labels and counts, or a JSON properties string,
 * straight through.
 */
using GameFramework.Event;
using UnityEngine;

namespace NORROTIX
{
    public class AppUserAndroid
    {
        /// <summary>
        /// Own cache, not shared with AdsAndroid's field; only the getter assigns it, so it is
        /// created at most once here.
        /// </summary>
        private static AndroidJavaObject javaClass;
        public static AndroidJavaObject JavaClass
        {
            get
            {
                if (javaClass == null)
                {
                    javaClass = new AndroidJavaObject(SdkDefine.AdsClassName);
                }
                return javaClass;
            }
        }

        public static void Login()
        {
            JavaClass.CallStatic("login");
        }

        public static void SwitchLogin()
        {
            JavaClass.CallStatic("switchLogin");
        }

        public static string GetLoginUserInfo()
        {
            // Returns the Java string as is; any parsing of its format is left to the caller.
            return JavaClass.CallStatic<string>("getLoginUserInfo");
        }

        //覆盖用户本地缓存信息
        public static void OverrideUserInfo()
        {
            JavaClass.CallStatic("overrideUserInfo");
        }

        //是否是欧盟地区
        public static bool IsLocationInEea()
        {
            return JavaClass.CallStatic<bool>("isLocationInEea");
        }

        //展示隐私政策协议
        public static void ShowGDPRDialogInGame()
        {
            JavaClass.CallStatic("showGDPRDialogInGame");
        }

        //跳转娱乐专题
        public static void JumpLeisureSubject()
        {
            JavaClass.CallStatic("jumpLeisureSubject");
        }

        //检查敏感词
        public static string CheckSensitiveWord(string str)
        {
            return JavaClass.CallStatic<string>("checkSensitiveWord", str);
        }

        //获取参数
        public static string GetOnlineParamByKey(string str)
        {
            // The key goes across unchanged and the Java result comes back unchanged; no default
            // is applied here for a missing key.
            return JavaClass.CallStatic<string>("getOnlineParamByKey", str);
        }

        //跳转应用市场
        public static void GoEvaluate()
        {
            JavaClass.CallStatic("goEvaluate");
        }

        //跳转某应用内反馈页面
        public static void GoFeedBack()
        {
            JavaClass.CallStatic("goFeedBack");
        }

        //获取自然量(100: 自然量 , 101:非自然量)
        public static int GetOrganicInstall()
        {
            // The int is returned without checking it against the two listed codes.
            return JavaClass.CallStatic<int>("getOrganicInstall");
        }

        //获取ab渠道ID
        public static int GetABChannelId()
        {
            return JavaClass.CallStatic<int>("getABChannelId");
        }


        /// <summary>
        /// 用户数据统计
        /// </summary>
        /// <param name="event_id">事件ID</param>
        /// <param name="label">标签</param>
        /// <param name="count">事件次数</param>
        public static void OnEvent(string event_id, string label, int count)
        {
            // CallStatic finds the Java method from this argument order (string, string, int), so
            // reordering or retyping the arguments changes which method is looked up.
            JavaClass.CallStatic("onEvent", event_id, label, count);
        }
        //事件统计（事件只触发一次）
        public static void OnEventOnlyOnce(string event_id, string label, int count)
        {
            JavaClass.CallStatic("onEventOnlyOnce", event_id, label, count);
        }

        /// <summary>
        /// 计时统计
        /// </summary>
        /// <param name="event_id">事件ID</param>
        /// <param name="label">标签</param>
        /// <param name="time">时间数</param>
        public static void OnDuration(string event_id, string label, int time)
        {
            JavaClass.CallStatic("onDuration", event_id, label, time);
        }

        //新版统计上报
        public static void OnNewEvent(string eventId, string jsonProperties)
        {
            // jsonProperties can be the output of ReportHelper.ToNewReportJsonProperties; it is
            // sent without validation.
            JavaClass.CallStatic("onNewEvent", eventId, jsonProperties);
        }
        //只触发一次新版统计上报
        public static void OnNewEventOnlyOnce(string eventId, string jsonProperties)
        {
            JavaClass.CallStatic("onNewEventOnlyOnce", eventId, jsonProperties);
        }

        //青少年防沉迷：显示合规年龄弹出框
        public static void ShowEligibleAgeAlertStatic()
        {
            JavaClass.CallStatic("showEligibleAgeAlertStatic");
        }

         //青少年防沉迷：获取未成年限制等级
        public static int GetUnderAgeLimitLevelStatic()
        {
            // Returns the raw int from Java with no mapping to named levels.
            return JavaClass.CallStatic<int>("getUnderAgeLimitLevelStatic");
        }
    }
}
