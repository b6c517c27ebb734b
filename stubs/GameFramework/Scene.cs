// Stand-in for GameFramework's scene loading (UnityGameFramework.Runtime.SceneComponent): loads/unloads through UnityEngine.SceneManagement on the next frame and reports with the load/unload scene events.
using System.Collections.Generic;
using System.IO;
using GameFramework;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// The scene name is the asset file name without extension ("Assets/GameMain/Scenes/Level1.unity" -> "Level1");
    /// a scene without a builder registered with SceneManager.RegisterScene fails to load.
    /// </summary>
    public sealed class SceneComponent : GameFrameworkComponent
    {
        private sealed class SceneTask
        {
            public string SceneAssetName;
            public bool Unload;
            public object UserData;
            public int Frame;
        }

        private readonly List<string> m_LoadedSceneAssetNames = new List<string>();
        private readonly List<SceneTask> m_Tasks = new List<SceneTask>();
        private Camera m_MainCamera = null;

        public Camera MainCamera
        {
            get
            {
                return m_MainCamera;
            }
        }

        public void RefreshMainCamera()
        {
            m_MainCamera = Camera.main;
        }

        private void Start()
        {
            RefreshMainCamera();
        }

        public bool SceneIsLoaded(string sceneAssetName)
        {
            return m_LoadedSceneAssetNames.Contains(sceneAssetName);
        }

        public bool SceneIsLoading(string sceneAssetName)
        {
            return m_Tasks.Exists(t => !t.Unload && t.SceneAssetName == sceneAssetName);
        }

        public bool SceneIsUnloading(string sceneAssetName)
        {
            return m_Tasks.Exists(t => t.Unload && t.SceneAssetName == sceneAssetName);
        }

        /// <summary>
        /// This stub ignores priority, so scene tasks run in request order on the next frame.
        /// </summary>
        public void LoadScene(string sceneAssetName, int priority, object userData)
        {
            if (SceneIsLoaded(sceneAssetName) || SceneIsLoading(sceneAssetName) || SceneIsUnloading(sceneAssetName))
            {
                throw new GameFrameworkException(Utility.Text.Format("Scene asset '{0}' is already loaded, being loaded or being unloaded.", sceneAssetName));
            }

            m_Tasks.Add(new SceneTask { SceneAssetName = sceneAssetName, UserData = userData, Frame = Time.frameCount });
        }

        public void UnloadScene(string sceneAssetName, object userData)
        {
            if (!SceneIsLoaded(sceneAssetName) || SceneIsUnloading(sceneAssetName))
            {
                throw new GameFrameworkException(Utility.Text.Format("Scene asset '{0}' is not loaded or is being unloaded.", sceneAssetName));
            }

            m_Tasks.Add(new SceneTask { SceneAssetName = sceneAssetName, Unload = true, UserData = userData, Frame = Time.frameCount });
        }

        private void Update()
        {
            if (m_Tasks.Count == 0)
            {
                return;
            }

            List<SceneTask> ready = m_Tasks.FindAll(t => t.Frame < Time.frameCount);
            m_Tasks.RemoveAll(t => t.Frame < Time.frameCount);
            EventComponent eventComponent = GameEntry.GetComponent<EventComponent>();
            foreach (SceneTask task in ready)
            {
                string sceneName = Path.GetFileNameWithoutExtension(task.SceneAssetName);
                if (task.Unload)
                {
                    SceneManager.UnloadSceneAsync(sceneName);
                    m_LoadedSceneAssetNames.Remove(task.SceneAssetName);
                    // Unloading can never fail in this stub, so its success is always reported on
                    // the frame after the request.
                    eventComponent.Fire(this, new UnloadSceneSuccessEventArgs());
                }
                else if (SceneManager.HasScene(sceneName))
                {
                    SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
                    m_LoadedSceneAssetNames.Add(task.SceneAssetName);
                    RefreshMainCamera();
                    eventComponent.Fire(this, new LoadSceneSuccessEventArgs());
                }
                else
                {
                    string errorMessage = Utility.Text.Format("Can not load scene '{0}': no such scene.", task.SceneAssetName);
                    Log.Warning(errorMessage);
                    eventComponent.Fire(this, new LoadSceneFailureEventArgs { UserData = task.UserData });
                }
            }
        }
    }

    /// <summary>
    /// This stub carries no data; the library's event also reports the scene asset name, the load
    /// duration and the user data.
    /// </summary>
    public sealed class LoadSceneSuccessEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(LoadSceneSuccessEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }

    /// <summary>
    /// This stub carries only the user data; the library's event also gives the scene asset name
    /// and the error message, which here go only to the warning log.
    /// </summary>
    public sealed class LoadSceneFailureEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(LoadSceneFailureEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public object UserData { get; internal set; }

        public override void Clear()
        {
            UserData = null;
        }
    }

    /// <summary>
    /// Subscribed to by the game; the stand-in loads at once, so it is never fired.
    /// </summary>
    public sealed class LoadSceneUpdateEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(LoadSceneUpdateEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public object UserData { get; internal set; }

        public override void Clear()
        {
            UserData = null;
        }
    }

    /// <summary>
    /// Subscribed to by the game; scenes have no dependency assets here, so it is never fired.
    /// </summary>
    public sealed class LoadSceneDependencyAssetEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(LoadSceneDependencyAssetEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public object UserData { get; internal set; }

        public override void Clear()
        {
            UserData = null;
        }
    }

    /// <summary>
    /// This stub carries no data; the library's event also reports the scene asset name and the
    /// user data.
    /// </summary>
    public sealed class UnloadSceneSuccessEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(UnloadSceneSuccessEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }
}
