/*
 * Central analytics entry point: a GameFramework component that game code calls for level start,
 * fail and success, with one to three progression parts and a score. Awake publishes the component
 * as a static instance and registers the GameAnalytics provider. Start initialises the providers,
 * which subscribe to the public delegates here. Each call is passed to the delegate for its
 * outcome and part count, and application pause messages are passed on the same way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace Prisaza
{
    /// <summary>
    /// The default score lets callers of the delegate omit it.
    /// </summary>
    public delegate void OnLevelStart1(string pro1, int score = 0);

    public delegate void OnLevelStart2(string pro1, string pro2, int score = 0);

    public delegate void OnLevelStart3(string pro1, string pro2, string pro3, int score = 0);

    public delegate void OnLevelFail1(string pro1, int score = 0);

    public delegate void OnLevelFail2(string pro1, string pro2, int score = 0);

    public delegate void OnLevelFail3(string pro1, string pro2, string pro3, int score = 0);

    public delegate void OnLevelSuccess1(string pro1, int score = 0);

    public delegate void OnLevelSuccess2(string pro1, string pro2, int score = 0);

    public delegate void OnLevelSuccess3(string pro1, string pro2, string pro3, int score = 0);
    
    public delegate void OnApplicationPause(bool pause);
    
    public class MLGameAnalytics : GameFrameworkComponent
    {
        /// <summary>
        /// Set in Awake; providers reach this component's delegates through it.
        /// </summary>
        public static MLGameAnalytics instance;
        
        /// <summary>
        /// Filled in Awake and initialised in Start, so before Start runs the delegates have no
        /// subscribers and level calls do nothing.
        /// </summary>
        public List<IGameAnalyticsProvider> AnalyticsProviders = new List<IGameAnalyticsProvider>();

        public OnLevelStart1 On_LevelStart1;
        public OnLevelStart2 On_LevelStart2;
        public OnLevelStart3 On_LevelStart3;

        public OnLevelFail1 On_LevelFail1;
        public OnLevelFail2 On_LevelFail2;
        public OnLevelFail3 On_LevelFail3;

        public OnLevelSuccess1 On_LevelSuccess1;
        public OnLevelSuccess2 On_LevelSuccess2;
        public OnLevelSuccess3 On_LevelSuccess3;

        public OnApplicationPause On_ApplicationPause;

        protected override void Awake()
        {
            base.Awake();
            instance = this;
            AnalyticsProviders.Add(new GameAnalyticsProvider());
        }

        private void Start()
        {
            Init();
        }

        private void Init()
        {
            // Every provider is initialised with consent passed as true.
            AnalyticsProviders.ForEach(provider => { provider.Initialize(true);});
        }

        #region Analytics

        /// <summary>
        /// A call with no subscriber is ignored rather than throwing.
        /// </summary>
        public void LevelStart(string pro1, int score = 0)
        {
            if (On_LevelStart1 != null)
            {
                On_LevelStart1(pro1, score);
            }
        }

        /// <summary>
        /// The number of progression strings decides which delegate is raised; this two-part
        /// overload reaches only On_LevelStart2 subscribers.
        /// </summary>
        public void LevelStart(string pro1, string pro2, int score = 0)
        {
            if (On_LevelStart2 != null)
            {
                On_LevelStart2(pro1, pro2, score);
            }
        }

        public void LevelStart(string pro1, string pro2, string pro3, int score = 0)
        {
            if (On_LevelStart3 != null)
            {
                On_LevelStart3(pro1, pro2, pro3, score);
            }
        }

        public void LevelFail(string pro1, int score= 0)
        {
            if (On_LevelFail1 != null)
            {
                On_LevelFail1(pro1, score);
            }
        }

        public void LevelFail(string pro1, string pro2, int score= 0)
        {
            if (On_LevelFail2 != null)
            {
                On_LevelFail2(pro1, pro2, score);
            }
        }

        public void LevelFail(string pro1, string pro2, string pro3, int score= 0)
        {
            if (On_LevelFail3 != null)
            {
                On_LevelFail3(pro1, pro2, pro3, score);
            }
        }

        public void LevelSuccess(string pro1, int score= 0)
        {
            if (On_LevelSuccess1 != null)
            {
                On_LevelSuccess1(pro1, score);
            }
        }

        public void LevelSuccess(string pro1, string pro2, int score= 0)
        {
            if (On_LevelSuccess2 != null)
            {
                On_LevelSuccess2(pro1, pro2, score);
            }
        }

        public void LevelSuccess(string pro1, string pro2, string pro3, int score= 0)
        {
            if (On_LevelSuccess3 != null)
            {
                On_LevelSuccess3(pro1, pro2, pro3, score);
            }
        }

        /// <summary>
        /// Unity sends this message when the application pauses or resumes; it is passed on so
        /// providers can pause their timing.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            if(On_ApplicationPause != null)
            {
                On_ApplicationPause(pause);
            }
        }

        #endregion
    }
}
