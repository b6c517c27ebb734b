// Stand-in for GameFramework's resource loading (GameFramework.Resource callbacks, UnityGameFramework.Runtime.ResourceComponent): assets are files under the project root; the callbacks run on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using GameFramework;
using GameFramework.Resource;
using UnityEngine;

namespace GameFramework.Resource
{
    /// <summary>
    /// This stub has only one status, so every failure, including an unsupported file type, is
    /// reported as NotExist; the library distinguishes more statuses.
    /// </summary>
    public enum LoadResourceStatus
    {
        NotExist
    }

    public delegate void LoadAssetSuccessCallback(string assetName, object asset, float duration, object userData);

    public delegate void LoadAssetFailureCallback(string assetName, LoadResourceStatus status, string errorMessage, object userData);

    /// <summary>
    /// This stub holds only the success and failure callbacks, whereas the library's
    /// LoadAssetCallbacks can also take update and dependency-asset callbacks.
    /// </summary>
    public sealed class LoadAssetCallbacks
    {
        private readonly LoadAssetSuccessCallback m_LoadAssetSuccessCallback;
        private readonly LoadAssetFailureCallback m_LoadAssetFailureCallback;

        public LoadAssetCallbacks(LoadAssetSuccessCallback loadAssetSuccessCallback)
            : this(loadAssetSuccessCallback, null)
        {
        }

        public LoadAssetCallbacks(LoadAssetSuccessCallback loadAssetSuccessCallback, LoadAssetFailureCallback loadAssetFailureCallback)
        {
            if (loadAssetSuccessCallback == null)
            {
                throw new GameFrameworkException("Load asset success callback is invalid.");
            }

            m_LoadAssetSuccessCallback = loadAssetSuccessCallback;
            m_LoadAssetFailureCallback = loadAssetFailureCallback;
        }

        public LoadAssetSuccessCallback LoadAssetSuccessCallback
        {
            get
            {
                return m_LoadAssetSuccessCallback;
            }
        }

        public LoadAssetFailureCallback LoadAssetFailureCallback
        {
            get
            {
                return m_LoadAssetFailureCallback;
            }
        }
    }
}

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Loads "Assets/..." names: .prefab through UnityEngine.ViewAsset (a template GameObject), .txt/.bytes/.json as a
    /// TextAsset, images as a Texture2D. Success or failure is reported on the next frame.
    /// </summary>
    public sealed class ResourceComponent : GameFrameworkComponent
    {
        private sealed class LoadTask
        {
            public string AssetName;
            public LoadAssetCallbacks Callbacks;
            public object UserData;
            public int Frame;
            public float StartTime;
        }

        private readonly List<LoadTask> m_Tasks = new List<LoadTask>();

        public void LoadAsset(string assetName, LoadAssetCallbacks loadAssetCallbacks)
        {
            LoadAsset(assetName, 0, loadAssetCallbacks, null);
        }

        /// <summary>
        /// This stub ignores priority, so tasks finish in request order on the next frame, whereas
        /// the library ranks its load tasks by priority.
        /// </summary>
        public void LoadAsset(string assetName, int priority, LoadAssetCallbacks loadAssetCallbacks, object userData)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                Log.Error("Asset name is invalid.");
                return;
            }

            if (loadAssetCallbacks == null)
            {
                Log.Error("Load asset callbacks is invalid.");
                return;
            }

            m_Tasks.Add(new LoadTask { AssetName = assetName, Callbacks = loadAssetCallbacks, UserData = userData, Frame = Time.frameCount, StartTime = Time.realtimeSinceStartup });
        }

        private void Update()
        {
            if (m_Tasks.Count == 0)
            {
                return;
            }

            // Requests made during this frame (also by the callbacks below) wait for the next one.
            List<LoadTask> ready = m_Tasks.FindAll(t => t.Frame < Time.frameCount);
            m_Tasks.RemoveAll(t => t.Frame < Time.frameCount);
            foreach (LoadTask task in ready)
            {
                string errorMessage;
                object asset = LoadAssetNow(task.AssetName, out errorMessage);
                float duration = Time.realtimeSinceStartup - task.StartTime;
                if (asset != null)
                {
                    task.Callbacks.LoadAssetSuccessCallback(task.AssetName, asset, duration, task.UserData);
                }
                else if (task.Callbacks.LoadAssetFailureCallback != null)
                {
                    task.Callbacks.LoadAssetFailureCallback(task.AssetName, LoadResourceStatus.NotExist, errorMessage, task.UserData);
                }
                else
                {
                    Log.Warning(errorMessage);
                }
            }
        }

        /// <summary>
        /// Full path of an asset name such as "Assets/GameMain/Configs/DefaultConfig.txt".
        /// </summary>
        internal static string GetAssetPath(string assetName)
        {
            return Path.Combine(Path.GetDirectoryName(Application.dataPath.TrimEnd('/', '\\')), assetName);
        }

        internal static object LoadAssetNow(string assetName, out string errorMessage)
        {
            errorMessage = null;
            string extension = Path.GetExtension(assetName).ToLowerInvariant();
            object asset = null;
            if (extension == ".prefab")
            {
                asset = ViewAsset.Load(assetName);
            }
            else if (File.Exists(GetAssetPath(assetName)))
            {
                switch (extension)
                {
                    case ".txt":
                    case ".bytes":
                    case ".json":
                        asset = new TextAsset(File.ReadAllText(GetAssetPath(assetName)));
                        break;
                    case ".png":
                    case ".jpg":
                    case ".jpeg":
                    case ".tga":
                        // This stub never reads the image file and returns a blank 2×2 texture
                        // named after the file, whereas the library loads the image itself.
                        asset = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(assetName) };
                        break;
                    default:
                        errorMessage = Utility.Text.Format("Can not load asset '{0}': type not supported.", assetName);
                        return null;
                }
            }

            if (asset == null)
            {
                errorMessage = Utility.Text.Format("Can not load asset '{0}': not exist.", assetName);
                return null;
            }

            if (extension != ".prefab")
            {
                ((UnityEngine.Object)asset).name = Path.GetFileNameWithoutExtension(assetName);
            }

            return asset;
        }
    }
}
