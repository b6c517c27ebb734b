/*
 * Forwards the game's level progression and ad events to the GameAnalytics SDK. Initialize starts
 * the SDK, subscribes to the progression and pause delegates on the MLGameAnalytics singleton, and
 * listens for MLADEvent events on the game's event system. Each ad event's type and action are
 * mapped to the SDK's enums and sent with its SDK platform and scene. Rewarded videos are timed
 * with an SDK timer keyed by their scene tag, and that timer is paused and resumed with the
 * application.
 */
using GameAnalyticsSDK;
using GameFramework.Event;
using UnityEngine;

namespace Prisaza
{
    public class GameAnalyticsProvider : IGameAnalyticsProvider
    {
        /// <summary>
        /// Scene of the last rewarded-video event. It names the timer that is started on Show,
        /// stopped on Close and paused with the app.
        /// </summary>
        private string currentRewardVideoTag = "";
        private string currentInterstitialTag = "";
        
        public void Initialize(bool consent)
        {
            // Relies on MLGameAnalytics.instance already being set; its Awake sets it before its
            // Start calls this method.
            GameAnalytics.Initialize();
            
            MLGameAnalytics.instance.On_LevelStart1 += OnLevelStart1;
            MLGameAnalytics.instance.On_LevelStart2 += OnLevelStart2;
            MLGameAnalytics.instance.On_LevelStart3 += OnLevelStart3;
            
            MLGameAnalytics.instance.On_LevelFail1 += OnLevelFail1;
            MLGameAnalytics.instance.On_LevelFail2 += OnLevelFail2;
            MLGameAnalytics.instance.On_LevelFail3 += OnLevelFail3;
            
            MLGameAnalytics.instance.On_LevelSuccess1 += OnLevelSuccess1;
            MLGameAnalytics.instance.On_LevelSuccess2 += OnLevelSuccess2;
            MLGameAnalytics.instance.On_LevelSuccess3 += OnLevelSuccess3;

            MLGameAnalytics.instance.On_ApplicationPause += OnApplicationPaused;
            
            EvdeRia.GameEntry.Event.Subscribe(EvdeRia.MLADEvent.EventId,OnMLADEventComing);
        }

        private void OnApplicationPaused(bool paused)
        {
            // Nothing is paused or resumed until a rewarded-video event has set a tag.
            if (paused)
            {
                if (!string.IsNullOrEmpty(currentRewardVideoTag))
                {
                    GameAnalytics.PauseTimer(currentRewardVideoTag);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(currentRewardVideoTag))
                {
                    GameAnalytics.ResumeTimer(currentRewardVideoTag);
                }
            }
        }

        /// <summary>
        /// The start, fail and success handlers differ only in the progression status. Which
        /// overload runs depends on how many progression parts the caller passed.
        /// </summary>
        private void OnLevelStart1(string pro1, int score)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,pro1,score);
        }
        private void OnLevelStart2(string pro1, string pro2, int score)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,pro1,pro2,score);
        }
        
        private void OnLevelStart3(string pro1, string pro2, string pro3, int score)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,pro1,pro2,pro3,score);
        }

        
        private void OnLevelFail1(string pro1, int score)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail,pro1,score);
        }

        private void OnLevelFail2(string pro1, string pro2, int score)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail,pro1,pro2,score);
        }

        private void OnLevelFail3(string pro1, string pro2, string pro3, int score)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail,pro1,pro2,pro3,score);
        }

        
        private void OnLevelSuccess1(string pro1, int score)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete,pro1,score);
        }

        private void OnLevelSuccess2(string pro1, string pro2, int score)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete,pro1,pro2,score);
        }

        private void OnLevelSuccess3(string pro1, string pro2, string pro3, int score)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete,pro1,pro2,pro3,score);
        }
        
        private void OnAdEvent(GAAdAction action, GAAdType type, string adSdkName, string adPlacement, long elapsedTime)
        {
            // Elapsed time stays -1 unless a timer was stopped. Only a positive duration is sent;
            // other events use the overload without one.
            if (elapsedTime > 0)
            {
                GameAnalytics.NewAdEvent(action, type, adSdkName, adPlacement, elapsedTime);
            }
            else
            {
                GameAnalytics.NewAdEvent(action, type, adSdkName, adPlacement);
            }
        }


        private void OnMLADEventComing(object sender, GameEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // The default means no duration, which OnAdEvent treats as absent.
            long elapsedTime = -1;
            
            // The cast expects only MLADEvent here, because the subscription was made with its
            // event id.
            var ade = (EvdeRia.MLADEvent) e;

            GAAdType gAAdType;
            GAAdAction gAAdAction;

            MLADEnum2GAEnum(ade.MLADType, ade.MLADAction, out gAAdType, out gAAdAction);

            if (gAAdType == GAAdType.RewardedVideo)
            {
                // Every rewarded-video event, including failures and rewards, replaces this tag,
                // so the latest event's scene decides which timer Close stops.
                currentRewardVideoTag = ade.ADScene;
            }

            if (gAAdType == GAAdType.Interstitial)
            {
                currentInterstitialTag = ade.ADScene;

            }

            // Only rewarded video is timed: from Show to Close. Its Show is sent once, at Close,
            // with the duration.
            if (ade.MLADType == EvdeRia.MLADType.RewardedVideo)
            {
                if (ade.MLADAction == EvdeRia.MLADAction.Show)
                {
                    GameAnalytics.StartTimer(currentRewardVideoTag);
                    return;
                }

                if (ade.MLADAction == EvdeRia.MLADAction.Close)
                {
                    // The rewarded Close is then reported to the SDK as a Show carrying the
                    // measured duration, through the mapping below.
                    elapsedTime = GameAnalytics.StopTimer(currentRewardVideoTag);
                }
            }

            OnAdEvent(gAAdAction, gAAdType, ade.SDKPlatform, ade.ADScene,elapsedTime);
        }

        /// <summary>
        /// Splash ads are reported as the SDK's Video type; unknown types and actions become
        /// Undefined.
        /// </summary>
        private void MLADEnum2GAEnum(EvdeRia.MLADType mLADType, EvdeRia.MLADAction mLADAction, out GAAdType gAAdType, out GAAdAction gAAdAction)
        {
            switch (mLADType)
            {
                case EvdeRia.MLADType.RewardedVideo:
                    gAAdType = GAAdType.RewardedVideo;
                    break;
                case EvdeRia.MLADType.Interstitial:
                    gAAdType = GAAdType.Interstitial;
                    break;
                case EvdeRia.MLADType.Banner:
                    gAAdType = GAAdType.Banner;
                    break;
                case EvdeRia.MLADType.Splash:
                    gAAdType = GAAdType.Video;
                    break;
                default:
                    gAAdType = GAAdType.Undefined;
                    break;
            }
            switch (mLADAction)
            {
                case EvdeRia.MLADAction.Show:
                    gAAdAction = GAAdAction.Show;
                    break;
                case EvdeRia.MLADAction.Clicked:
                    gAAdAction = GAAdAction.Clicked;
                    break;
                case EvdeRia.MLADAction.Close:
                    // Only rewarded video turns Close into Show; closes of other ad types are sent
                    // as Undefined.
                    if (mLADType == EvdeRia.MLADType.RewardedVideo)
                    {
                        gAAdAction = GAAdAction.Show;
                    }
                    else
                    {
                        gAAdAction = GAAdAction.Undefined;
                    }
                    break;
                case EvdeRia.MLADAction.FailedShow:
                    gAAdAction = GAAdAction.FailedShow;
                    break;
                case EvdeRia.MLADAction.RewardReceived:
                    gAAdAction = GAAdAction.RewardReceived;
                    break;
                default:
                    gAAdAction = GAAdAction.Undefined;
                    break;
            }
        }
    }
}
