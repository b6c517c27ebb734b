// Stand-in for UnityEngine.Application and Resources (Unity engine): the project's Assets folder and the data folder
// (stand-in setter Application.SetPersistentDataPath).
using System;
using System.IO;

namespace UnityEngine
{
    public static partial class Application
    {
        private static string s_ProjectRoot;
        private static string s_PersistentDataPath;

        /// <summary>Stand-in: the folder holding Assets/ and Game.sln (default: found from GAME_ROOT or by walking up).</summary>
        internal static string ProjectRoot
        {
            get
            {
                if (s_ProjectRoot == null)
                {
                    s_ProjectRoot = FindProjectRoot();
                }
                return s_ProjectRoot;
            }
        }

        public static void SetPersistentDataPath(string path)
        {
            s_PersistentDataPath = Path.GetFullPath(path);
        }

        public static string dataPath
        {
            get { return Path.Combine(ProjectRoot, "Assets"); }
        }

        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    // With no SetPersistentDataPath call this is a fixed folder under the system
                    // temp folder, unlike Unity, which uses a folder per company and product name.
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "GameStandIn", "PersistentData");
                }
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
        }

        private static string FindProjectRoot()
        {
            string env = Environment.GetEnvironmentVariable("GAME_ROOT");
            if (!string.IsNullOrEmpty(env))
            {
                return Path.GetFullPath(env);
            }
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets")) && File.Exists(Path.Combine(d.FullName, "Game.sln")))
                    {
                        return d.FullName;
                    }
                }
            }
            return Directory.GetCurrentDirectory();
        }
    }

    public static partial class Resources
    {
        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded, unlike Unity, which frees assets no longer referenced.
            return new AsyncOperation();
        }
    }
}
