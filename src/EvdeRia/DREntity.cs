/*
 * Reads one entity table row into an id and an asset name, using the shared tab-splitting helper.
 */
using GameFramework.DataTable;

namespace EvdeRia
{
    /// <summary>
    /// 实体配置表。
    /// </summary>
    public class DREntity : DataRowBase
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
        /// 获取资源名称。
        /// </summary>
        public string AssetName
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
            // Column 0 is empty, so reading starts at column 1: "\t5\tHero" gives Id 5 and
            // AssetName "Hero"; a non-numeric id makes int.Parse throw.
            index++;
            m_Id = int.Parse(columnStrings[index++]);
            AssetName = columnStrings[index++];

            return true;
        }
    }
}
