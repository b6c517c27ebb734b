/*
 * Builds asset paths under Assets/GameMain by formatting a name into a fixed folder and extension
 * for each kind of asset: configs, data tables, dictionaries, scenes, UI forms, entities, UI
 * sprites, bag textures and sounds. Each method is a single Utility.Text.Format call that returns
 * a string; none of them checks that the asset exists. Only the dictionary path reads state, the
 * current language from GameEntry.Localization, so it can only be called once that component is
 * set up.
 */
using GameFramework;

namespace EvdeRia
{
    /// <summary>
    /// 资源路径。路径相对于工程根目录（Assets/...）。
    /// </summary>
    public static class AssetUtility
    {
        /// <summary>
        /// 配置文件。fromBytes 不改变路径：配置总是文本。
        /// </summary>
        public static string GetConfigAsset(string assetName, bool fromBytes)
        {
            return Utility.Text.Format("Assets/GameMain/Configs/{0}.txt", assetName);
        }

        /// <summary>
        /// 数据表文件，例如 "Level" -> Assets/GameMain/DataTables/Level.txt。
        /// </summary>
        public static string GetDataTableAsset(string assetName, bool fromBytes)
        {
            return Utility.Text.Format("Assets/GameMain/DataTables/{0}.txt", assetName);
        }

        /// <summary>
        /// 字典文件，按当前语言所在的文件夹取。
        /// </summary>
        public static string GetDictionaryAsset(string assetName, bool fromBytes)
        {
            // The language value's ToString name becomes a folder, so the same assetName gives a
            // different path after the language changes.
            return Utility.Text.Format("Assets/GameMain/Localization/{0}/Dictionaries/{1}.txt", GameEntry.Localization.Language.ToString(), assetName);
        }

        public static string GetSceneAsset(string assetName)
        {
            return Utility.Text.Format("Assets/GameMain/Scenes/{0}.unity", assetName);
        }

        public static string GetUIFormAsset(string assetName)
        {
            return Utility.Text.Format("Assets/GameMain/UI/UIForms/{0}.prefab", assetName);
        }

        public static string GetEntityAsset(string assetName)
        {
            return Utility.Text.Format("Assets/GameMain/Entities/{0}.prefab", assetName);
        }

        /// <summary>
        /// 界面图片，例如 "home/changjing1"。
        /// </summary>
        public static string GetUISpriteAsset(string assetName)
        {
            return Utility.Text.Format("Assets/GameMain/UI/UISprites/{0}.png", assetName);
        }

        /// <summary>
        /// 购物袋贴图，例如 "Bag1"。
        /// </summary>
        public static string GetBagTexAsset(string assetName)
        {
            return Utility.Text.Format("Assets/GameMain/Textures/Bag/{0}.png", assetName);
        }

        /// <summary>
        /// 声音，按声音编号，例如 1018。
        /// </summary>
        public static string GetSoundAsset(int soundId)
        {
            // The number goes straight into the file name: 1018 gives
            // Assets/GameMain/Sounds/1018.mp3.
            return Utility.Text.Format("Assets/GameMain/Sounds/{0}.mp3", soundId);
        }
    }
}
