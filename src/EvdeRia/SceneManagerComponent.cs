/*
 * Starts level scene loads and reacts to the framework's scene load and unload success events,
 * choosing its action by the mode held in m_LoadModule. In launch mode, a finished load
 * initialises the level reader and shows the player root. In success mode, it waits for both the
 * new scene's load and the old scene's unload, in either order. When both have arrived it rebuilds
 * the game once, guarded by flags that ResetAll clears. In replay mode, an unload reloads the
 * scene last passed to UnLoadScene, and that load then rebuilds the game.
 */
using System;
using GameFramework.Event;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class SceneManagerComponent : GameFrameworkComponent
    {
        private LoadModule m_LoadModule = LoadModule.LaunchLoad;
        /// <summary>
        /// The scene name stored by UnLoadScene, which replay mode loads again once the unload
        /// finishes.
        /// </summary>
        private string m_RelayName;
        /// <summary>
        /// IsPreloaded marks the new scene as loaded, IsUnLoaded marks the old one as unloaded, and
        /// IsReadLevel marks that the rebuild already ran; only success mode reads or sets them.
        /// </summary>
        bool IsPreloaded;
        bool IsReadLevel;
        bool IsUnLoaded;
        // Start is called before the first frame update
        void Start()
        {
            // Both handlers fire for every scene load or unload, so the current mode alone decides
            // what each event does.
            GameEntry.Event.Subscribe(LoadSceneSuccessEventArgs.EventId, OnLoadSceneSuccess);
            GameEntry.Event.Subscribe(UnloadSceneSuccessEventArgs.EventId, OnUnLoadSceneSuccess);
        }

        private void OnDestroy()
        {
            GameEntry.Event.Unsubscribe(LoadSceneSuccessEventArgs.EventId, OnLoadSceneSuccess);
            GameEntry.Event.Unsubscribe(UnloadSceneSuccessEventArgs.EventId, OnUnLoadSceneSuccess);
        }

        public void ResetAll()
        {
            IsReadLevel = false;
            IsPreloaded = false;
            IsUnLoaded = false;
        }
        public void LoadLaunchScene(GameArgs args)
        {
            m_LoadModule = LoadModule.LaunchLoad;
            // Without config, the name comes from the level number, so currentLevel 3 gives
            // Level3; otherwise the data table maps the id to a scene name.
            if (!args.ReadConfigLevel)
            {
                LoadScene(string.Format("Level{0}", args.currentLevel), null);
            }
            else
            {
                LoadScene(DataTableHelper.GetLevelSceneNameById(args.currentLevel));
            }
        }
        public void LoadSuccessScene(GameArgs args)
        {
            // The flags are cleared first so that a true IsReadLevel left from an earlier round
            // cannot block this round's rebuild.
            ResetAll();
            m_LoadModule = LoadModule.SucccessLoad;
            if (!args.ReadConfigLevel)
            {
                LoadScene(string.Format("Level{0}", args.currentLevel), null);
            }
            else
            {
                LoadScene(DataTableHelper.GetLevelSceneNameById(args.currentLevel));
            }
        }


        public void LoadRelaySecene()
        {
            // Only the mode changes here; the unload has to follow through UnLoadScene, whose
            // unload event starts the reload.
            m_LoadModule = LoadModule.ReplayLoad;
        }

        protected virtual void OnLoadSceneSuccess(object sender, GameEventArgs e)
        {
            LoadSceneSuccessEventArgs ne = (LoadSceneSuccessEventArgs)e;
            switch (m_LoadModule)
            {
                case LoadModule.LaunchLoad:
                    {
                        LevelReader.init();
                        Game.GetInstance().CurrentGame.ShowPlayerRoot();
                    }
                    break;
                case LoadModule.SucccessLoad:
                    {
                        IsPreloaded = true;
                        Debug.Log("Load " + IsReadLevel.ToString() + "  " + IsUnLoaded.ToString());
                        // The rebuild runs here only if the unload has already finished; otherwise
                        // OnUnLoadSceneSuccess runs it when the unload arrives.
                        if (!IsReadLevel && IsUnLoaded)
                        {
                            Game.instance.ShutdownGame();
                            Game.instance.LoadGame();
                            LevelReader.init();
                            Game.GetInstance().CurrentGame.ShowPlayerRoot();
                            IsReadLevel = true;
                            Debug.Log("Load  Read");
                        }
                    }
                    break;
                case LoadModule.ReplayLoad:
                    {
                        Game.instance.ShutdownGame();
                        Game.instance.LoadGame();
                        LevelReader.init();
                        Game.GetInstance().CurrentGame.ShowPlayerRoot();
                    }
                    break;
            }

        }
        protected virtual void OnUnLoadSceneSuccess(object sender, GameEventArgs e)
        {
            UnloadSceneSuccessEventArgs ne = (UnloadSceneSuccessEventArgs)e;
            // Unused assets are released after every unload, whatever the mode.
            Resources.UnloadUnusedAssets();
            switch (m_LoadModule)
            {
                case LoadModule.SucccessLoad:
                    {
                        IsUnLoaded = true;
                        Debug.Log("UnLoad " + IsPreloaded.ToString() + "  " + IsReadLevel.ToString());
                        // This mirrors the load handler: whichever of the two events arrives
                        // second runs the rebuild, and IsReadLevel keeps it from running twice.
                        if (IsPreloaded && !IsReadLevel)
                        {
                            Game.instance.ShutdownGame();
                            Game.instance.LoadGame();
                            LevelReader.init();
                            Game.GetInstance().CurrentGame.ShowPlayerRoot();
                            IsReadLevel = true;
                            Debug.Log("UnLoad  Read");
                        }
                    }
                    break;
                case LoadModule.ReplayLoad:
                    {
                        LoadScene(m_RelayName, null);
                    }
                    break;
            }

        }
        private void LoadScene(string name, object data = null)
        {
            // The scene name is turned into an asset path, loaded with priority 0 and carries data
            // as user data.
            GameEntry.Scene.LoadScene(AssetUtility.GetSceneAsset(name), 0, data);
        }

        public void UnLoadScene(string name)
        {
            Debug.Log("UnLoadScene" + name);
            // The name is stored before the checks, so even a skipped unload changes what replay
            // mode will reload.
            m_RelayName = name;
            // Returning early here raises no unload event, so a success or replay sequence that is
            // waiting for one does not move on.
            if (!GameEntry.Scene.SceneIsLoaded(AssetUtility.GetSceneAsset(m_RelayName)))
            { return; }
            if (GameEntry.Scene.SceneIsUnloading(AssetUtility.GetSceneAsset(m_RelayName)))
            { return; }
            GameEntry.Scene.UnloadScene(AssetUtility.GetSceneAsset(name), this);
        }

    }

}
