// Stand-in for GameAnalyticsSDK.GameAnalytics (GameAnalytics plug-in): an analytics service that records every event it is given in RecordedEvents and logs it; ad timers count the frame loop's time (Time.time).
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Start,
        Complete,
        Fail
    }

    public enum GAAdAction
    {
        Undefined,
        Clicked,
        Show,
        FailedShow,
        RewardReceived
    }

    public enum GAAdType
    {
        Undefined,
        Video,
        RewardedVideo,
        Interstitial,
        Banner
    }

    public class GameAnalytics
    {
        /// <summary>Stand-in only: every event given, e.g. "progression:Start:level_1:0", "ad:Show:RewardedVideo:DBT:Shop:1500".</summary>
        public static readonly List<string> RecordedEvents = new List<string>();

        static readonly Dictionary<string, float> s_TimerStarts = new Dictionary<string, float>();
        static readonly Dictionary<string, float> s_TimerPaused = new Dictionary<string, float>();

        /// <summary>
        /// Unlike the SDK, nothing is queued or sent to the GameAnalytics servers. Each event only
        /// goes into RecordedEvents and the Unity log.
        /// </summary>
        static void Record(string gaEvent)
        {
            RecordedEvents.Add(gaEvent);
            Debug.Log("[GameAnalytics] " + gaEvent);
        }

        /// <summary>
        /// This only logs. The SDK starts its session and reads its settings here, and this stub
        /// does neither.
        /// </summary>
        public static void Initialize()
        {
            Debug.Log("[GameAnalytics] initialize");
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
        {
            Record($"progression:{progressionStatus}:{progression01}:{score}");
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            Record($"progression:{progressionStatus}:{progression01}:{progression02}:{score}");
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            Record($"progression:{progressionStatus}:{progression01}:{progression02}:{progression03}:{score}");
        }

        public static void NewAdEvent(GAAdAction adAction, GAAdType adType, string adSdkName, string adPlacement)
        {
            Record($"ad:{adAction}:{adType}:{adSdkName}:{adPlacement}");
        }

        public static void NewAdEvent(GAAdAction adAction, GAAdType adType, string adSdkName, string adPlacement, long duration)
        {
            Record($"ad:{adAction}:{adType}:{adSdkName}:{adPlacement}:{duration}");
        }

        /// <summary>No remote configs are served: the default is returned.</summary>
        public static string GetRemoteConfigsValueAsString(string key, string defaultValue)
        {
            return defaultValue;
        }

        public static void StartTimer(string key)
        {
            s_TimerStarts[key] = Time.time;
            s_TimerPaused.Remove(key);
        }

        public static void PauseTimer(string key)
        {
            if (s_TimerStarts.ContainsKey(key) && !s_TimerPaused.ContainsKey(key))
            {
                s_TimerPaused[key] = Time.time;
            }
        }

        public static void ResumeTimer(string key)
        {
            if (s_TimerPaused.TryGetValue(key, out float pausedAt))
            {
                s_TimerStarts[key] += Time.time - pausedAt;
                s_TimerPaused.Remove(key);
            }
        }

        /// <summary>Milliseconds since StartTimer (paused time left out); 0 for an unknown key.</summary>
        public static long StopTimer(string key)
        {
            if (!s_TimerStarts.TryGetValue(key, out float start))
            {
                return 0;
            }
            float end = s_TimerPaused.TryGetValue(key, out float pausedAt) ? pausedAt : Time.time;
            s_TimerStarts.Remove(key);
            s_TimerPaused.Remove(key);
            return (long)((end - start) * 1000f);
        }
    }
}
