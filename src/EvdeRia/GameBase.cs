/*
 * Abstract base for a level's game mode, holding the level data, player entity and outcome flags
 * that Game reads. Initialize subscribes handlers to entity, scene, user-data and UI-close events
 * plus LeanTouch finger-down, and Shutdown removes exactly the same set, so each Initialize needs
 * one matching Shutdown. Most handlers and lifecycle methods are empty virtual hooks for derived
 * games. The base itself adds interstitial ads on success and fail, and a teardown of entities, UI
 * forms and sounds on completion.
 */
using GameFramework.Event;
using Lean.Touch;
using System;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public abstract class GameBase
    {
        /// <summary>
        /// Starts empty and is only assigned by LoadScene when data is supplied.
        /// </summary>
        protected string currentLevelName = "";

        #region 字段
        [SerializeField]
        public int levelIndex;

        protected int currentLevelIndex;
        #endregion

        #region 属性
        public abstract GameMode GameMode
        {
            get;
        }

        public GameState State;
        public DRLevel levelData;
        public MyPlayerEntity Player;
        public int PlayerEntityId;
        /// <summary>
        /// Game.UpdateGame stops calling Update once this is true; only this class and derived
        /// classes can set it.
        /// </summary>
        public bool GameOver
        {
            get;
            protected set;
        }

        public bool IsSuccess;

        #endregion

        #region 方法
        public virtual void Initialize(GameArgs args)
        {
            // Each subscription here has a matching Unsubscribe in Shutdown with the same handler;
            // keep the two lists in step when adding an event.
            GameEntry.Event.Subscribe(HideEntityCompleteEventArgs.EventId, OnHideEntityComplete);
            GameEntry.Event.Subscribe(ShowEntitySuccessEventArgs.EventId, OnShowEntitySuccess);
            GameEntry.Event.Subscribe(ShowEntityFailureEventArgs.EventId, OnShowEntityFailure);

            GameEntry.Event.Subscribe(LoadSceneSuccessEventArgs.EventId, OnLoadSceneSuccess);
            GameEntry.Event.Subscribe(LoadSceneFailureEventArgs.EventId, OnLoadSceneFailure);
            GameEntry.Event.Subscribe(LoadSceneUpdateEventArgs.EventId, OnLoadSceneUpdate);
            GameEntry.Event.Subscribe(UnloadSceneSuccessEventArgs.EventId, OnUnLoadSceneSuccess);
            GameEntry.Event.Subscribe(LoadSceneDependencyAssetEventArgs.EventId, OnLoadSceneDependencyAsset);

            // LeanTouch's static event holds a reference to this game until Shutdown removes the
            // handler.
            LeanTouch.OnFingerDown += LeanTouch_OnFingerDown;
            GameEntry.Event.Subscribe(UserDataChangedEvent.EventId, OnUserDataChanged);
            GameEntry.Event.Subscribe(CloseUIFormCompleteEventArgs.EventId, OnUIFormClosed);
        }

        public virtual void ShowPlayerRoot()
        {
        }

        public virtual void ShowPlayer(int id, PlayerRootEntity playerRootEntity)
        {
        }

        public virtual void Start(GameArgs args = null)
        {
        }

        public virtual void LoadNextLevel()
        {
        }

        /// <summary>
        /// Shows an interstitial tagged "Game_Success"; an override that does not call base shows
        /// no ad, and Fail below works the same way with "Game_Fail".
        /// </summary>
        public virtual void Success(GameArgs args)
        {
            GameEntry.AD.ShowInterstitial(null, "Game_Success");
        }

        public virtual void Fail(GameArgs args)
        {
            GameEntry.AD.ShowInterstitial(null, "Game_Fail");
        }

        /// <summary>
        /// Hides loaded and still-loading entities, closes UI forms and stops playing and pending
        /// sounds, so nothing from the finished level is left running.
        /// </summary>
        public virtual void Complete(GameArgs args)
        {
            GameEntry.Entity.HideAllLoadedEntities();
            GameEntry.Entity.HideAllLoadingEntities();
            GameEntry.UI.CloseAllLoadedUIForms();
            GameEntry.Sound.StopAllLoadedSounds();
            GameEntry.Sound.StopAllLoadingSounds();
        }

        public virtual void Unload(GameArgs args)
        {
        }

        /// <summary>
        /// The args parameter is not read by the base teardown.
        /// </summary>
        public virtual void Shutdown(GameArgs args = null)
        {

            GameEntry.Event.Unsubscribe(HideEntityCompleteEventArgs.EventId, OnHideEntityComplete);
            GameEntry.Event.Unsubscribe(ShowEntitySuccessEventArgs.EventId, OnShowEntitySuccess);
            GameEntry.Event.Unsubscribe(ShowEntityFailureEventArgs.EventId, OnShowEntityFailure);

            GameEntry.Event.Unsubscribe(LoadSceneSuccessEventArgs.EventId, OnLoadSceneSuccess);
            GameEntry.Event.Unsubscribe(LoadSceneFailureEventArgs.EventId, OnLoadSceneFailure);
            GameEntry.Event.Unsubscribe(LoadSceneUpdateEventArgs.EventId, OnLoadSceneUpdate);
            GameEntry.Event.Unsubscribe(UnloadSceneSuccessEventArgs.EventId, OnUnLoadSceneSuccess);
            GameEntry.Event.Unsubscribe(LoadSceneDependencyAssetEventArgs.EventId, OnLoadSceneDependencyAsset);

            LeanTouch.OnFingerDown -= LeanTouch_OnFingerDown;

            GameEntry.Event.Unsubscribe(UserDataChangedEvent.EventId, OnUserDataChanged);
            GameEntry.Event.Unsubscribe(CloseUIFormCompleteEventArgs.EventId, OnUIFormClosed);
        }


        protected virtual void OnUserDataChanged(object sender, GameEventArgs e)
        {
        }

        /// <summary>
        /// This handler and OnUserWardrobeChanged are not subscribed in Initialize, so a derived
        /// class must subscribe them itself for them to run.
        /// </summary>
        protected virtual void OnUserPlayerChanged(object sender, GameEventArgs e)
        {
        }

        protected virtual void OnUIFormClosed(object sender, GameEventArgs e)
        {
        }

        protected virtual void LeanTouch_OnFingerDown(Lean.Touch.LeanFinger finger)
        {
        }

        protected virtual void OnUnLoadSceneSuccess(object sender, GameEventArgs e)
        {
        }

        protected virtual void OnUserWardrobeChanged(object sender, GameEventArgs e)
        {
        }

        /// <summary>
        /// Only records name into currentLevelName, and only when data is non-null.
        /// </summary>
        protected void LoadScene(string name,object data = null)
        {
            if (data != null)
            {
                currentLevelName = name;
            }
        }

        protected void UnloadScene(string name)
        {
            GameEntry.SceneManager.UnLoadScene(name);
        }

        public virtual void Update(float elapseSeconds, float realElapseSeconds)
        {
        }

        #region Entity
        protected virtual void OnShowEntitySuccess(object sender, GameEventArgs e)
        {
        }

        protected virtual void OnHideEntityComplete(object sender, GameEventArgs e)
        {
        }

        /// <summary>
        /// A failed entity show is only logged as a warning.
        /// </summary>
        protected virtual void OnShowEntityFailure(object sender, GameEventArgs e)
        {
            var ne = (ShowEntityFailureEventArgs)e;
            Log.Warning("Show entity failure with error message '{0}'.", ne.ErrorMessage);
        }
        #endregion

        #region Scene
        protected virtual void OnLoadSceneSuccess(object sender, GameEventArgs e)
        {
        }

        protected virtual void OnLoadSceneFailure(object sender, GameEventArgs e)
        {
            var ne = (LoadSceneFailureEventArgs)e;
            var sceneData = ne.UserData;
        }

        protected virtual void OnLoadSceneUpdate(object sender, GameEventArgs e)
        {
            var ne = (LoadSceneUpdateEventArgs)e;
            var sceneData = ne.UserData;
        }

        protected virtual void OnLoadSceneDependencyAsset(object sender, GameEventArgs e)
        {
            var ne = (LoadSceneDependencyAssetEventArgs)e;
            var sceneData = ne.UserData;
        }
        #endregion
        #endregion
    }
}
