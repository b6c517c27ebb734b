// Stand-in for GameFramework's settings (UnityGameFramework.Runtime.SettingComponent): named values kept in Settings.json under Application.persistentDataPath; objects stored as JSON.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GameFramework;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Values are read from the file on first use and written back on every change (and on Save).
    /// </summary>
    public sealed class SettingComponent : GameFrameworkComponent
    {
        private Dictionary<string, string> m_Settings = null;

        private string FilePath
        {
            get
            {
                return Path.Combine(Application.persistentDataPath, "Settings.json");
            }
        }

        private Dictionary<string, string> Settings
        {
            get
            {
                if (m_Settings == null)
                {
                    m_Settings = File.Exists(FilePath)
                        ? LitJson.JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }

                return m_Settings;
            }
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, LitJson.JsonMapper.ToJson(Settings));
        }

        public bool HasSetting(string settingName)
        {
            return Settings.ContainsKey(settingName);
        }

        public void RemoveAllSettings()
        {
            Settings.Clear();
            Save();
        }

        public int GetInt(string settingName, int defaultValue)
        {
            string value;
            return Settings.TryGetValue(settingName, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public void SetInt(string settingName, int value)
        {
            Set(settingName, value.ToString(CultureInfo.InvariantCulture));
        }

        public T GetObject<T>(string settingName, T defaultObj)
        {
            string value;
            return Settings.TryGetValue(settingName, out value) ? Utility.Json.ToObject<T>(value) : defaultObj;
        }

        public void SetObject<T>(string settingName, T obj)
        {
            Set(settingName, Utility.Json.ToJson(obj));
        }

        private void Set(string settingName, string value)
        {
            // Each Set call writes the whole file at once, while GameFramework's setting component
            // keeps changes in memory until Save is called.
            Settings[settingName] = value;
            Save();
        }
    }
}
