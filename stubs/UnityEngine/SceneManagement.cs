// Stand-in for UnityEngine.SceneManagement (Unity engine): Scene and SceneManager. Scenes are not files: a scene
// loads only when a builder was registered for its name (stand-in API SceneManager.RegisterScene/HasScene).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public partial struct Scene
    {
        internal SceneData m_Data;

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.transform.parent == null && go.m_Scene.m_Data == m_Data)
                {
                    roots.Add(go);
                }
            }
            return roots.ToArray();
        }
    }

    internal sealed class SceneData
    {
        public string Name;
        public bool Loaded = true;
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static partial class SceneManager
    {
        private static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        private static readonly List<SceneData> s_Loaded = new List<SceneData>();
        private static SceneData s_Launch;
        private static SceneData s_DontDestroy;
        private static SceneData s_Active;

        static SceneManager()
        {
            ResetScenes();
        }

        internal static Scene CurrentBuildScene
        {
            get { return new Scene { m_Data = s_Active }; }
        }

        internal static Scene DontDestroyScene
        {
            get { return new Scene { m_Data = s_DontDestroy }; }
        }

        internal static void ResetScenes()
        {
            s_Builders.Clear();
            s_Loaded.Clear();
            s_Launch = new SceneData { Name = "Launch" };
            s_DontDestroy = new SceneData { Name = "DontDestroyOnLoad" };
            s_Loaded.Add(s_Launch);
            s_Active = s_Launch;
        }

        /// <summary>Stand-in API: registers the code that builds the objects of a scene (name without extension).</summary>
        public static void RegisterScene(string sceneName, Action build)
        {
            s_Builders[sceneName] = build;
        }

        /// <summary>Stand-in API: whether a builder is registered for the scene name.</summary>
        public static bool HasScene(string sceneName)
        {
            return s_Builders.ContainsKey(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { m_Data = s_Active };
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Load(sceneName, mode))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            }
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            SceneData data = s_Loaded.Find(s => s.Name == sceneName);
            if (data == null)
            {
                return null;
            }
            // The scene's root objects are destroyed before UnloadSceneAsync returns; Unity
            // unloads the scene over the following frames.
            Unload(data);
            return new AsyncOperation();
        }

        private static bool Load(string sceneName, LoadSceneMode mode)
        {
            Action build;
            if (sceneName == null || !s_Builders.TryGetValue(sceneName, out build))
            {
                return false;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in s_Loaded.ToArray())
                {
                    Unload(old);
                }
            }
            SceneData data = new SceneData { Name = sceneName };
            s_Loaded.Add(data);
            // The new scene becomes active in both modes, Additive included; Unity keeps the
            // active scene unchanged on an additive load until SetActiveScene is called.
            s_Active = data;
            try
            {
                // The builder runs at once, inside LoadScene, so its objects exist when the call
                // returns; Unity only finishes loading the scene in the next frame.
                build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        private static void Unload(SceneData data)
        {
            foreach (GameObject go in new Scene { m_Data = data }.GetRootGameObjects())
            {
                EngineLoop.DestroyNow(go);
            }
            data.Loaded = false;
            s_Loaded.Remove(data);
            if (s_Active == data)
            {
                s_Active = s_Loaded.Count > 0 ? s_Loaded[0] : s_Launch;
            }
        }
    }
}
