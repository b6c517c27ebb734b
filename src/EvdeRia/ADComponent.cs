/*
 * Wraps an ad helper in a GameFramework component that the game calls to set up ads and to show
 * rewarded videos, interstitials, banners and splash ads. Awake creates a DBTADHelper. Init must
 * be called afterwards for the helper to set itself up. Every public method checks Open first and
 * does nothing, or returns false, while it is off. Rewarded video and interstitial calls wrap the
 * caller's callbacks: after passing on each result, they fire MLADEvent events on the game's event
 * system for listeners such as analytics. Banner and splash calls pass the callbacks straight
 * through and fire no events.
 */
using ADSDKConfig;
using GameFramework;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class ADComponent : GameFrameworkComponent
    {
        private ADHelperBase helper;

        /// <summary>
        /// Master switch read by every public method; while it is false the helper is never
        /// touched, so no ad SDK call is made.
        /// </summary>
        public bool Open;

        public ADHelperBase Helper => helper;

        protected override void Awake()
        {
            base.Awake();
            // The helper exists from Awake onward, but its own Init runs only when Init below is
            // called with Open set.
            helper = new DBTADHelper();
        }
        
        public void Init()
        {
            if (!Open)
            {
                return;
            }
            
            helper.Init();
        }

        public bool IsVideoReady()
        {
            if (!Open)
            {
                return false;
            }
            return helper.IsVideoReady();
        }

        public void SetIntervalOfInterstitial(int second)
        {
            if (!Open)
            {
                return;
            }
            helper.SetIntervalOfInterstitial(second);
        }

        /// <summary>
        /// Returns true only when the video was ready and ShowVideo was requested. It does not say
        /// whether the user watched the video; that result arrives later through the close
        /// callback.
        /// </summary>
        public bool PlayVideo(ADResultCallbacks aDResultCallbacks = null, string scene = "")
        {
            if (!Open)
            {
                return false;
            }

            bool isVideoReady = IsVideoReady();
            // When the video is not ready, no show is attempted. A FailedShow event with code -1
            // is fired instead, so listeners still see the attempt, and false is returned.
            if (isVideoReady)
            {
                // Each wrapped callback first runs the caller's matching callback, guarding
                // against a null callback set or a null member, and only then fires events, so
                // caller code sees a result before event listeners do.
                helper.ShowVideo(new ADResultCallbacks(show =>
                {
                    if (aDResultCallbacks != null && aDResultCallbacks.OnShowCallback != null)
                    {
                        aDResultCallbacks.OnShowCallback(show);
                    }

                }, close =>
                {
                    if (aDResultCallbacks != null && aDResultCallbacks.OnCloseCallback != null)
                    {
                        aDResultCallbacks.OnCloseCallback(close);
                    }

                    //视频播放后获取奖励
                    if (close.Code == ADResult.SUCCESS)
                    {
                        // A successful close fires RewardReceived before Close, so listeners can
                        // grant the reward while handling the first of the two events.
                        GameEntry.Event.Fire(this, new MLADEvent(MLADType.RewardedVideo, MLADAction.RewardReceived, close, scene));
                    }

                    GameEntry.Event.Fire(this, new MLADEvent(MLADType.RewardedVideo, MLADAction.Close, close, scene));
                }, click =>
                {
                    if (aDResultCallbacks != null && aDResultCallbacks.OnClickCallback != null)
                    {
                        aDResultCallbacks.OnClickCallback(click);
                    }
                }), scene);

                return isVideoReady;
            }
            else
            {
                //没有准备好 传一个失败的过去
                GameEntry.Event.Fire(this,new MLADEvent(MLADType.RewardedVideo, MLADAction.FailedShow, new ADResult(-1,"ML_RewardVideo_Not_Ready",-1),scene));
                return isVideoReady;
            }
        }
        
        public void ShowBanner(ADBannerPlace aDBannerPlace = ADBannerPlace.Bottom,ADResultCallbacks aDResultCallbacks = null, string scene = "")
        {
            if (!Open)
            {
                return;
            }
            Debug.Log("展示多比特Banner");
            // Banner calls fire no MLADEvent; only the caller's callbacks, if any, see the
            // results.
            helper.ShowBanner(aDBannerPlace, aDResultCallbacks, scene);
        }

        public void ShowInterstitial(ADResultCallbacks aDResultCallbacks = null, string scene = "")
        {
            if (!Open)
            {
                return;
            }
            
            Debug.Log("展示多比特Inter");
            // Unlike the rewarded video path, the interstitial wrapper fires Show, Close and
            // Clicked events, each one after the caller's matching callback.
            helper.ShowInterstitial(new ADResultCallbacks(show =>
            {
                if (aDResultCallbacks != null && aDResultCallbacks.OnShowCallback != null)
                {
                    aDResultCallbacks.OnShowCallback(show);
                }
                
                GameEntry.Event.Fire(this, new MLADEvent(MLADType.Interstitial, MLADAction.Show, show, scene));
            }, close =>
            {
                if (aDResultCallbacks != null && aDResultCallbacks.OnCloseCallback != null)
                {
                    aDResultCallbacks.OnCloseCallback(close);
                }
                
                GameEntry.Event.Fire(this, new MLADEvent(MLADType.Interstitial, MLADAction.Close, close, scene));
            }, click =>
            {
                if (aDResultCallbacks != null && aDResultCallbacks.OnClickCallback != null)
                {
                    aDResultCallbacks.OnClickCallback(click);
                }
                GameEntry.Event.Fire(this, new MLADEvent(MLADType.Interstitial, MLADAction.Clicked, click, scene));
            }), scene);
        }

        public void ShowSplash(ADResultCallbacks aDResultCallbacks = null, string scene = "")
        {
            if (!Open)
            {
                return;
            }
            
            Debug.Log("展示多比特Splash");
            helper.ShowSplash(aDResultCallbacks, scene);
        }
    }
}
