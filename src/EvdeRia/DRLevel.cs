/*
 * Parses one level row into an id, a scene name and a scene theme id, in column order 1 to 3.
 */
using GameFramework.DataTable;

namespace EvdeRia
{
    /// <summary>
    /// 关卡配置表。编号为关卡序号（从 0 开始，UserComponent.GetLevelIndexForGame 的结果）。
    /// </summary>
    public class DRLevel : DataRowBase
    {
        private int m_Id = 0;

        /// <summary>
        /// 获取编号。
        /// </summary>
        public override int Id
        {
            get
            {
                return m_Id;
            }
        }

        /// <summary>
        /// 获取场景名称。
        /// </summary>
        public string SceneName
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取场景主题编号（DRSceneTheme）。
        /// </summary>
        public int ThemeId
        {
            get;
            private set;
        }

        /// <summary>
        /// 解析一行：第 0 列为空，第 1 列为编号，其后依次为各列。
        /// </summary>
        public override bool ParseDataRow(string dataRowString, object userData)
        {
            string[] columnStrings = DataTableExtension.SplitDataRow(dataRowString);

            int index = 0;
            // Skips the empty column 0: "\t0\tGame1\t2" gives Id 0, SceneName "Game1" and ThemeId
            // 2.
            index++;
            m_Id = int.Parse(columnStrings[index++]);
            SceneName = columnStrings[index++];
            // ThemeId is only a number here; nothing checks that a DRSceneTheme row with it
            // exists.
            ThemeId = int.Parse(columnStrings[index++]);

            return true;
        }
    }
}
