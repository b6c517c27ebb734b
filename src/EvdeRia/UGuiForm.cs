using TMPro;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    /// <summary>
    /// 所有界面的基类。CachedTransform、UIForm、Visible 等来自 UIFormLogic。
    /// </summary>
    public abstract class UGuiForm : UIFormLogic
    {
        /// <summary>
        /// 界面使用的 TMP 主字体。Game.ShutdownGame 关卡切换时清理它和它的后备字体的动态数据。
        /// 没有字体资源要加载，启动时是一个空的字体资源。
        /// </summary>
        public static TMP_FontAsset tmp_MainFont = ScriptableObject.CreateInstance<TMP_FontAsset>();

        /// <summary>
        /// 通过 GameEntry.UI 关闭本界面。
        /// </summary>
        public void Close()
        {
            GameEntry.UI.CloseUIForm(this);
        }
    }
}
