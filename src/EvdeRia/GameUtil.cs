/*
 * Wraps the standard URI data-string escaping in a small helper class. Also adds two extension
 * methods that read a named text value from the game framework's config component and split it on
 * commas, giving back either the raw pieces or the pieces parsed as integers. Both extensions
 * return null when the config has no value for the name.
 */
using System;

namespace EvdeRia
{
    /// <summary>
    /// 网页工具类。
    /// </summary>
    public static class WebUtility
    {
        /// <summary>
        /// URL编码。
        /// </summary>
        /// <param name="stringToEscape">要编码的字符串。</param>
        /// <returns>URL编码后的字符串。</returns>
        public static string EscapeString(string stringToEscape)
        {
            // Uses Uri.EscapeDataString, so characters outside the unreserved set are turned into
            // percent escapes: "a b" becomes "a%20b" and "/" becomes "%2F". A null argument throws
            // instead of returning null.
            return Uri.EscapeDataString(stringToEscape);
        }

        /// <summary>
        /// URL解码。
        /// </summary>
        /// <param name="stringToUnescape">要解码的字符串。</param>
        /// <returns>URL解码后的字符串。</returns>
        public static string UnescapeString(string stringToUnescape)
        {
            return Uri.UnescapeDataString(stringToUnescape);
        }
    }
    /// <summary>
    /// 数据配置扩展
    /// </summary>
    public static class ConfigExtension
    {
        /// <summary>指定的多配置文本是千位分隔符。</summary>
        internal static readonly char[] ConfigSplitSeparators = new char[1] { ',' };
        public static string[] GetStringArray(this UnityGameFramework.Runtime.ConfigComponent configComponent, string configName)
        {
            string configText = configComponent.GetString(configName);
            if (configText == null)
            {
                return null;
            }
            // Empty pieces are kept, so "1,,2" gives three strings and the middle one is empty.
            return configText.Split(ConfigSplitSeparators);
        }
        public static int[] GetIntArray(this UnityGameFramework.Runtime.ConfigComponent configComponent, string configName)
        {
            string configText = configComponent.GetString(configName);
            if (configText == null) return null;
            string[] strings = configText.Split(ConfigSplitSeparators);
            System.Collections.Generic.List<int> ret = new System.Collections.Generic.List<int>();
            foreach (var str in strings)
            {
                // int.Parse allows spaces around a number, so "1, 2" parses, but an empty piece or
                // a non-number throws a FormatException, as with "1,,2".
                ret.Add(int.Parse(str));
            }
            return ret.ToArray();
        }
    }
}
