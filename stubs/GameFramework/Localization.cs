// Stand-in for GameFramework's localization (GameFramework.Localization.Language, UnityGameFramework.Runtime.LocalizationComponent): a dictionary text asset of "Key<TAB>Value" lines, GetString with format arguments.
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.Localization;
using GameFramework.Resource;

namespace GameFramework.Localization
{
    public enum Language : byte
    {
        /// <summary>
        /// This enum has only one member in this stub, whereas the library's Language enum lists
        /// many languages, starting with Unspecified.
        /// </summary>
        ChineseSimplified
    }
}

namespace UnityGameFramework.Runtime
{
    public sealed class LocalizationComponent : GameFrameworkComponent
    {
        private readonly Dictionary<string, string> m_Dictionary = new Dictionary<string, string>();

        /// <summary>
        /// The game's language (the dictionary path is formed from it): ChineseSimplified.
        /// </summary>
        public Language Language
        {
            get
            {
                // This stub always reports ChineseSimplified and has no setter, whereas the
                // library's Language property can be set and returns the language currently
                // chosen.
                return Language.ChineseSimplified;
            }
        }

        /// <summary>
        /// Loads the text asset; LoadDictionarySuccessEventArgs or LoadDictionaryFailureEventArgs follows.
        /// </summary>
        public void ReadData(string dictionaryAssetName, object userData)
        {
            GameEntry.GetComponent<ResourceComponent>().LoadAsset(dictionaryAssetName, 0, new LoadAssetCallbacks(OnLoadAssetSuccess, OnLoadAssetFailure), userData);
        }

        /// <summary>
        /// One "Key<TAB>Value" a line; empty lines and '#' lines are skipped.
        /// </summary>
        private bool ParseData(string dictionaryString)
        {
            foreach (string rawLine in dictionaryString.Split('\n'))
            {
                string line = rawLine.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }

                int tab = line.IndexOf('\t');
                if (tab <= 0)
                {
                    Log.Warning("Can not parse dictionary line '{0}'.", line);
                    return false;
                }

                m_Dictionary[line.Substring(0, tab)] = line.Substring(tab + 1);
            }

            return true;
        }

        public bool HasRawString(string key)
        {
            return key != null && m_Dictionary.ContainsKey(key);
        }

        /// <summary>
        /// The dictionary value with {0}.. filled from args; "&lt;NoKey&gt;key" for an unknown key.
        /// </summary>
        public string GetString(string key, params object[] args)
        {
            string value;
            if (key == null || !m_Dictionary.TryGetValue(key, out value))
            {
                return Utility.Text.Format("<NoKey>{0}", key);
            }

            if (args == null || args.Length == 0)
            {
                return value;
            }

            try
            {
                return Utility.Text.Format(value, args);
            }
            catch (FormatException exception)
            {
                return Utility.Text.Format("<Error>{0},{1},{2}", key, value, exception.Message);
            }
        }

        private void OnLoadAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            UnityEngine.TextAsset textAsset = asset as UnityEngine.TextAsset;
            if (textAsset == null || !ParseData(textAsset.text))
            {
                GameEntry.GetComponent<EventComponent>().Fire(this, new LoadDictionaryFailureEventArgs { ErrorMessage = Utility.Text.Format("Can not parse dictionary '{0}'.", assetName) });
                return;
            }

            GameEntry.GetComponent<EventComponent>().Fire(this, new LoadDictionarySuccessEventArgs());
        }

        private void OnLoadAssetFailure(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, new LoadDictionaryFailureEventArgs { ErrorMessage = errorMessage });
        }
    }

    /// <summary>
    /// This stub carries no data; the library's success event also reports the dictionary asset
    /// name, the load duration and the user data.
    /// </summary>
    public sealed class LoadDictionarySuccessEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(LoadDictionarySuccessEventArgs).GetHashCode();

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

    public sealed class LoadDictionaryFailureEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(LoadDictionaryFailureEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public string ErrorMessage { get; internal set; }

        public override void Clear()
        {
            ErrorMessage = null;
        }
    }
}
