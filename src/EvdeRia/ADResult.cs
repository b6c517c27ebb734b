/*
 * Plain result record handed to ad callbacks, carrying a code where SUCCESS (0) means normal, a
 * message, an integer tag and an optional scene string.
 */
using UnityEngine;

namespace EvdeRia
{
    /// <summary>
    /// 广告结果返回
    /// </summary>
    public class ADResult
    {
        public const int SUCCESS = 0;
        public int Tag;
        public int Code;							// 错误码，0为正常
        public string Msg = "";						// 错误自定义描述
        /// <summary>
        /// Scene carries a caller's tag string; DBTADHelper fills it for interstitial and video
        /// results.
        /// </summary>
        public string Scene = "";

        public ADResult(int code, string msg, int tag)
        {
            Tag = tag;
            Code = code;
            Msg = msg;
            Scene = "";
        }

        public ADResult(int code, string msg, int tag, string scene)
        {
            Tag = tag;
            Code = code;
            Msg = msg;
            Scene = scene;
        }
    }
}
