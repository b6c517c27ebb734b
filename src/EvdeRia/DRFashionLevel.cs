/*
 * Parses one fashion level row into an id, a level index, the bag score the level needs, a title
 * key and a title colour, in column order 1 to 5. The parser does not check the ordering rules
 * stated for LevelIndex and LevelUpCost.
 */
using GameFramework.DataTable;

namespace EvdeRia
{
    /// <summary>
    /// 时尚等级配置表。LevelIndex 从 1 起连续，LevelUpCost 逐级升高。
    /// </summary>
    public class DRFashionLevel : DataRowBase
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
        /// 获取等级序号。
        /// </summary>
        public int LevelIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取达到该等级需要的购物袋分数。
        /// </summary>
        public int LevelUpCost
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取等级标题（字典键）。
        /// </summary>
        public string LevelTitle
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取标题颜色，如 #FF5368。
        /// </summary>
        public string TitleColor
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
            // Column 0 is always empty; the id is in column 1.
            index++;
            m_Id = int.Parse(columnStrings[index++]);
            LevelIndex = int.Parse(columnStrings[index++]);
            // Read as a plain int: "\t2\t2\t300\tTitle\t#FF5368" gives LevelIndex 2 and
            // LevelUpCost 300.
            LevelUpCost = int.Parse(columnStrings[index++]);
            LevelTitle = columnStrings[index++];
            // Kept as the raw string; no colour conversion happens here.
            TitleColor = columnStrings[index++];

            return true;
        }
    }
}
