// Stand-in for GameFramework's config (UnityGameFramework.Runtime.ConfigComponent): a text asset of "Name<TAB>Value" lines, read with ReadData, queried by type.
using System.Collections.Generic;
using System.Globalization;
using GameFramework;
using GameFramework.Resource;

namespace UnityGameFramework.Runtime
{
    public sealed class ConfigComponent : GameFrameworkComponent
    {
        private readonly Dictionary<string, string> m_Configs = new Dictionary<string, string>();

        /// <summary>
        /// Loads the text asset; LoadConfigSuccessEventArgs or LoadConfigFailureEventArgs follows.
        /// </summary>
        public void ReadData(string configAssetName, object userData)
        {
            GameEntry.GetComponent<ResourceComponent>().LoadAsset(configAssetName, 0, new LoadAssetCallbacks(OnLoadAssetSuccess, OnLoadAssetFailure), userData);
        }

        /// <summary>
        /// One "Name<TAB>Value" a line; empty lines and '#' lines are skipped.
        /// </summary>
        private bool ParseData(string configString)
        {
            foreach (string rawLine in configString.Split('\n'))
            {
                string line = rawLine.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.StartsWith("#", System.StringComparison.Ordinal))
                {
                    continue;
                }

                string[] columns = line.Split('\t');
                if (columns.Length < 2)
                {
                    Log.Warning("Can not parse config line '{0}'.", line);
                    return false;
                }

                m_Configs[columns[0].Trim()] = columns[1].Trim();
            }

            return true;
        }

        public bool GetBool(string configName)
        {
            return ToBool(GetValue(configName));
        }

        public int GetInt(string configName)
        {
            return int.Parse(GetValue(configName), CultureInfo.InvariantCulture);
        }

        public float GetFloat(string configName)
        {
            return float.Parse(GetValue(configName), CultureInfo.InvariantCulture);
        }

        public string GetString(string configName)
        {
            return GetValue(configName);
        }

        private string GetValue(string configName)
        {
            string value;
            if (!m_Configs.TryGetValue(configName, out value))
            {
                throw new GameFrameworkException(Utility.Text.Format("Config name '{0}' is not exist.", configName));
            }

            return value;
        }

        private static bool ToBool(string value)
        {
            bool result;
            if (bool.TryParse(value, out result))
            {
                return result;
            }

            return int.Parse(value, CultureInfo.InvariantCulture) != 0;
        }

        private void OnLoadAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            UnityEngine.TextAsset textAsset = asset as UnityEngine.TextAsset;
            if (textAsset == null || !ParseData(textAsset.text))
            {
                GameEntry.GetComponent<EventComponent>().Fire(this, new LoadConfigFailureEventArgs { ErrorMessage = Utility.Text.Format("Can not parse config '{0}'.", assetName) });
                return;
            }

            GameEntry.GetComponent<EventComponent>().Fire(this, new LoadConfigSuccessEventArgs());
        }

        private void OnLoadAssetFailure(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, new LoadConfigFailureEventArgs { ErrorMessage = errorMessage });
        }
    }

    /// <summary>
    /// In UnityGameFramework, the success event also carries the config asset name, load duration
    /// and user data, and the failure event carries the asset name and user data. These stubs carry
    /// none of these; the failure event has only ErrorMessage.
    /// </summary>
    public sealed class LoadConfigSuccessEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(LoadConfigSuccessEventArgs).GetHashCode();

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

    public sealed class LoadConfigFailureEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(LoadConfigFailureEventArgs).GetHashCode();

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
