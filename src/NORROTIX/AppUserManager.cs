/*
 * Exposes one Unity component as a static access point. Its login, privacy, store,
 * online-parameter and analytics calls are forwarded straight to the static AppUserAndroid class,
 * and any results come back unchanged. Login results are relayed back through the public on...
 * methods, each of which invokes one of four private delegates that callers fill by subscribing to
 * the matching event. The plain and IOS variant of each result method feed the same delegate, so a
 * subscriber hears both through one event.
 */
using UnityEngine;

namespace NORROTIX
{
    public class AppUserManager : MonoBehaviour
    {
        /// <summary>
        /// Holds whichever instance ran Awake last. It stays null until some instance has awoken,
        /// so calls made through it before then throw.
        /// </summary>
        public static AppUserManager Instance;

        /// <summary>
        /// Explicit add and remove accessors keep the backing delegate private, so outside code can
        /// subscribe or unsubscribe but only this class can raise it. Removing a handler that was
        /// never added leaves the delegate unchanged.
        /// </summary>
        public event System.Action<string> LoginSuccessCallback {

            add {
                m_LoginSuccessCallback += value;
            }
            remove {
                m_LoginSuccessCallback -= value;
            }
    
        }

        public event System.Action<string> LoginFaildCallback {

            add {
                m_LoginFaildCallback += value;
            }
            remove {
                m_LoginFaildCallback -= value;
            }
    
        }

        /// <summary>
        /// These fields are null whenever no handler is subscribed, including after the last one is
        /// removed. Each result method checks for that before invoking.
        /// </summary>
        private System.Action<string> m_LoginSuccessCallback;
        private System.Action<string> m_LoginFaildCallback;

        /// <summary>
        /// Same pattern as the login events, but fed only by the switch-account result methods.
        /// </summary>
        public event System.Action<string> SwitchLoginSuccessCallback
        {

            add
            {
                m_SwitchLoginSuccessCallback += value;
            }
            remove
            {
                m_SwitchLoginSuccessCallback -= value;
            }

        }

        public event System.Action<string> SwitchLoginFaildCallback
        {

            add
            {
                m_SwitchLoginFaildCallback += value;
            }
            remove
            {
                m_SwitchLoginFaildCallback -= value;
            }

        }

        private System.Action<string> m_SwitchLoginSuccessCallback;
        private System.Action<string> m_SwitchLoginFaildCallback;

        /// <summary>
        /// Assigning here rather than in Start lets other components use Instance in their own
        /// Start methods, because Unity runs the Awake calls of a loaded scene's active objects
        /// before any Start.
        /// </summary>
        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// 登录接口
        /// </summary>
        public void Login()
        {
            AppUserAndroid.Login();
        }

        /// <summary>
        /// 切换账号登录
        /// </summary>
        public void SwitchLogin()
        {
            AppUserAndroid.SwitchLogin();
        }
    
        /// <summary>
        /// 登录信息获取
        /// </summary>
        public string GetLoginUserInfo()
        {
            return AppUserAndroid.GetLoginUserInfo();
        }

        /// <summary>
        /// 重新生成设备id
        /// </summary>
        public void OverrideUserInfo()
        {
            AppUserAndroid.OverrideUserInfo();
        }

        /// <summary>
        /// 是否展示隐私弹窗
        /// </summary>
        public bool IsLocationInEea()
        {
            return AppUserAndroid.IsLocationInEea();
        }

        /// <summary>
        /// 展示隐私弹窗
        /// </summary>
        public void ShowGDPRDialogInGame()
        {
            AppUserAndroid.ShowGDPRDialogInGame();
        }

        /// <summary>
        /// 跳转休闲专题
        /// </summary>
        public void JumpLeisureSubject()
        {
            AppUserAndroid.JumpLeisureSubject();
        }

        /// <summary>
        /// 检验敏感词
        /// </summary>
        public string CheckSensitiveWord(string str)
        {
            // Returns whatever AppUserAndroid gives back for str; this class does no checking or
            // filtering of its own.
            return AppUserAndroid.CheckSensitiveWord(str);
        }

        /// <summary>
        /// 接口-获取在线参数
        /// </summary>
        public string GetOnlineParamByKey(string str)
        {
            // The key string is passed on as is, and the returned value is not parsed or defaulted
            // here.
            return AppUserAndroid.GetOnlineParamByKey(str);
        }

        /// <summary>
        /// 跳转Google商店
        /// </summary>
        public void GoEvaluate()
        {
            AppUserAndroid.GoEvaluate();
        }


        /// <summary>
        /// 反馈
        /// </summary>
        public void GoFeedBack()
        {
            AppUserAndroid.GoFeedBack();
        }

        /// <summary>
        /// 接口-获取是否自然安装
        /// </summary>
        public int GetOrganicInstall()
        {
            return AppUserAndroid.GetOrganicInstall();
        }

        /// <summary>
        /// 接口-获取trak渠道号
        /// </summary>
        public int GetABChannelId()
        {
            return AppUserAndroid.GetABChannelId();
        }


        /// <summary>
        /// The analytics methods pass their arguments through untouched; count and time are plain
        /// ints with no range check at this layer.
        /// </summary>
        public void OnEvent(string event_id, string label, int count)
        {
            AppUserAndroid.OnEvent(event_id, label, count);
        }
        internal void OnEventOnlyOnce(string event_id, string label, int count)
        {
            AppUserAndroid.OnEventOnlyOnce(event_id, label, count);
        }

        public void OnDuration(string event_id, string label, int time)
        {
            AppUserAndroid.OnDuration(event_id, label, time);
        }

        /// <summary>
        /// jsonProperties travels as a string only; nothing here parses it or confirms that it
        /// holds JSON.
        /// </summary>
        internal void OnNewEventOnlyOnce(string eventId, string jsonProperties)
        {
            AppUserAndroid.OnNewEventOnlyOnce(eventId, jsonProperties);
        }

        internal void OnNewEvent(string eventId, string jsonProperties) { 
            AppUserAndroid.OnNewEvent(eventId, jsonProperties);
        }

        internal void ShowEligibleAgeAlertStatic()
        {
            AppUserAndroid.ShowEligibleAgeAlertStatic();
        }

        public int GetUnderAgeLimitLevelStatic()
        {
            return AppUserAndroid.GetUnderAgeLimitLevelStatic();
        }

        #region 登录回调

        /// <summary>
        /// 登录成功回调
        /// </summary>
        public void onLoginSuccessCallback(string data)
        {
            // Invoking a null delegate would throw a NullReferenceException, so the call is
            // skipped when nothing is subscribed. When there are several handlers, each receives
            // the same data string in the order they subscribed.
            if (m_LoginSuccessCallback != null)
            {
                m_LoginSuccessCallback(data);
            }
        }

        /// <summary>
        /// Behaves exactly like onLoginSuccessCallback; both names reach the same subscribers.
        /// </summary>
        public void onLoginSuccessCallbackIOS(string data)
        {
            if (m_LoginSuccessCallback != null)
            {
                m_LoginSuccessCallback(data);
            }
        }

        /// <summary>
        /// 登录失败回调
        /// </summary>
        public void onLoginFaildCallback(string data)
        {
            if (m_LoginFaildCallback != null)
            {
                m_LoginFaildCallback(data);
            }
        }

        /// <summary>
        /// Same body as onLoginFaildCallback, so failures from either entry point share one event.
        /// </summary>
        public void onLoginFaildCallbackIOS(string data)
        {
            if (m_LoginFaildCallback != null)
            {
                m_LoginFaildCallback(data);
            }
        }

        public void onSwitchLoginSuccessCallback(string data)
        {
            if (m_SwitchLoginSuccessCallback != null)
            {
                m_SwitchLoginSuccessCallback(data);
            }
        }

        /// <summary>
        /// Raises the same switch-account success delegate as onSwitchLoginSuccessCallback, with
        /// the same null check.
        /// </summary>
        public void onSwitchLoginSuccessCallbackIOS(string data)
        {
            if (m_SwitchLoginSuccessCallback != null)
            {
                m_SwitchLoginSuccessCallback(data);
            }
        }

        /// <summary>
        /// 切换登录失败回调
        /// </summary>
        public void onSwitchLoginFaildCallback(string data)
        {
            if (m_SwitchLoginFaildCallback != null)
            {
                m_SwitchLoginFaildCallback(data);
            }
        }

        /// <summary>
        /// Mirrors onSwitchLoginFaildCallback; handlers cannot tell which of the two methods
        /// delivered the data.
        /// </summary>
        public void onSwitchLoginFaildCallbackIOS(string data)
        {
            if (m_SwitchLoginFaildCallback != null)
            {
                m_SwitchLoginFaildCallback(data);
            }
        }

        #endregion


        void Start()
        {
       
        }

    }




}
