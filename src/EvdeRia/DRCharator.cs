/*
 * Parses one row of the DRCharator table into an id, a run animation name and a comma-separated
 * list of part ids, in column order 1 to 3. PartIdCount and GetPartIdAt read the parsed list and
 * hold data only after ParseDataRow has run.
 */
using GameFramework.DataTable;

namespace EvdeRia
{
    /// <summary>
    /// 角色形象表：一个时尚等级下角色穿的配件。
    /// </summary>
    public class DRCharator : DataRowBase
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
        /// 获取跑动动画名称。
        /// </summary>
        public string MoveAnim
        {
            get;
            private set;
        }

        private int[] m_PartIds = null;

        /// <summary>
        /// 获取配件个数。
        /// </summary>
        public int PartIdCount
        {
            get
            {
                // m_PartIds starts as null, so this only holds a value after ParseDataRow.
                return m_PartIds.Length;
            }
        }

        /// <summary>
        /// 获取第 index 个配件编号（DRPlayerPart）。
        /// </summary>
        public int GetPartIdAt(int index)
        {
            // Valid indexes run from 0 to PartIdCount - 1.
            return m_PartIds[index];
        }

        /// <summary>
        /// 解析一行：第 0 列为空，第 1 列为编号，其后依次为各列。
        /// </summary>
        public override bool ParseDataRow(string dataRowString, object userData)
        {
            string[] columnStrings = DataTableExtension.SplitDataRow(dataRowString);

            int index = 0;
            // Skips the empty column 0: "\t3\tRun\t101,111" gives Id 3, MoveAnim "Run" and parts
            // [101, 111].
            index++;
            m_Id = int.Parse(columnStrings[index++]);
            MoveAnim = columnStrings[index++];
            m_PartIds = DataTableExtension.ParseInt32Array(columnStrings[index++]);

            return true;
        }
    }
}
