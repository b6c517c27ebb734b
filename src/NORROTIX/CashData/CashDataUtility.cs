/*
 * Keeps one in-memory CashData record (played games, the last game name, and per-guide counters
 * for starts and completions) and stores it as JSON with LitJson. ReadData replaces the static
 * instance with the contents of a per-game file under Application.persistentDataPath, but only
 * when that file exists. SaveData serializes the current instance back to the same path. SaveFile
 * prepares the folder before writing, and GetGuideCashData finds or creates a counter entry in
 * either guide list.
 */
using LitJson;
using System.IO;
using System.Text;
using UnityEngine;

namespace NORROTIX.CashData
{
    public class CashData 
    {
        /// <summary>
        /// Scans the list in order and returns the first entry whose guideId matches; a null list
        /// yields null and nothing is added.
        /// </summary>
        public static GuideCashData GetGuideCashData(int GuideID,System.Collections.Generic.List<GuideCashData> Data)
        {
            if (Data == null)
            {
                return null;
            }
            GuideCashData guideCashData = null;
            for (int i = 0; i < Data.Count; i++)
            {
                if (GuideID == Data[i].guideId)
                {
                    guideCashData = Data[i];
                    break;
                }
            }
            // When nothing matches, a new entry with count 0 is appended and returned, so later
            // calls return that same object: with ids 3 and 5 stored, asking for 7 adds {7, 0} as
            // the third entry.
            if (guideCashData==null)
            {
                guideCashData = new GuideCashData();
                guideCashData.guideId = GuideID;
                Data.Add(guideCashData);
            }
            return guideCashData;
        }
        /// <summary>
        /// 已经玩的游戏的缓存数据
        /// </summary>
        public System.Collections.Generic.List<string> GameIsplayed = new System.Collections.Generic.List<string>();
        /// <summary>
        /// 记录的最后一个玩的游戏
        /// </summary>
        public string lastGameName = "";
        /// <summary>
        /// 请求的引导的最大次数
        /// </summary>
        public System.Collections.Generic.List<GuideCashData> StartguideCount = new System.Collections.Generic.List<GuideCashData>();
        /// <summary>
        /// 完成请求的引导的最大次数
        /// </summary>
        public System.Collections.Generic.List<GuideCashData> CompleteguideCount = new System.Collections.Generic.List<GuideCashData>();
    }
    public class GuideCashData
    {
        public int guideId;
        public int count;
    }
    class CashDataUtility
    {
        private const string CashDataFileName = "CashData.txt";
        /// <summary>
        /// ReadData swaps in a new object, so a reference taken from this property before ReadData
        /// still points at the previous instance.
        /// </summary>
        internal static CashData SDKCashData => cashData;
        static CashData cashData = new CashData();

        internal static void ReadData()
        {
            // The game name is prefixed to the file name, not used as a folder: for a name "X" the
            // file is .../LocalFile/UserData/XCashData.txt.
            var filePath = Application.persistentDataPath + "/LocalFile/UserData/" + AppSetting.MineGameName + CashDataFileName;
            Debug.Log("去读路径：" + filePath);
            var isExistsData = IsFileExists(filePath);
            Debug.Log("去读路径：" + isExistsData);
            if (isExistsData)
            {
                // Reached only when the file exists; otherwise the default instance with empty
                // lists stays in place.
                cashData = JsonMapper.ToObject<CashData>(ReadFileText(filePath, true));
                Debug.Log(cashData.CompleteguideCount.Count);
            }
        }

        internal static void SaveData()
        {
            var filePath = Application.persistentDataPath + "/LocalFile/UserData/" + AppSetting.MineGameName + CashDataFileName;

            Debug.Log(filePath);
            // Serializes the whole shared instance, all four members included, and the write
            // replaces the file's previous contents.
            string cashDataContent = JsonMapper.ToJson(cashData);
            Debug.Log("缓存SDK数据:" + cashDataContent);
            SaveFile(filePath, cashDataContent, true);
        }
        /// <summary>
        /// Cuts the path at its last '/' or, failing that, its last '\\' to get the folder, so
        /// "a/b/c.txt" gives "a/b". A file sitting at that folder path is deleted before the folder
        /// is created.
        /// </summary>
        static void CheckFileSavePath(string path)
        {
            string directoryPath = path;
            int lastSlashIndex = path.LastIndexOf("/");
            if (lastSlashIndex >= 0)
            {
                directoryPath = path.Substring(0, lastSlashIndex);
            }
            else 
            {
                lastSlashIndex = path.LastIndexOf("\\");
                if (lastSlashIndex >= 0)
                {
                    directoryPath = path.Substring(0, lastSlashIndex);
                }
            }
            if (IsFileExists(directoryPath))
            {
                DelFile(directoryPath);
            }
            CheckDirectory(directoryPath);
        }

        static void CheckDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        static void DelFile(string path)
        {
            if (!IsFileExists(path))
            {
                return;
            }
            File.Delete(path);
        }

        static void SaveFile(string path, string content, bool needUtf8 = false)
        {
            CheckFileSavePath(path);
            if (needUtf8)
            {
                // Passing false turns off the byte order mark, so the text is written as UTF-8
                // without a BOM.
                UTF8Encoding utf8 = new UTF8Encoding(false);
                File.WriteAllText(path, content, utf8);
            }
            else
            {
                File.WriteAllText(path, content, Encoding.Default);
            }
        }

        static string ReadFileText(string path, bool isUTF8 = false)
        {
            // A missing file gives an empty string rather than an exception.
            if (!File.Exists(path))
            {
                return "";
            }
            string text = "";
            if (isUTF8)
            {
                text = File.ReadAllText(path, Encoding.UTF8);
            }
            else
            {
                text = File.ReadAllText(path, Encoding.Default);
            }
            return text;
        }

        static bool IsFileExists(string path)
        {
            if (File.Exists(path))
            {
                return true;
            }
            return false;
        }
    }
}
