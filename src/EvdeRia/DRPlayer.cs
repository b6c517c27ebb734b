/*
 * Parses one player row into an id, an entity id, a move speed and a comma-separated list of
 * DRCharator ids, one per fashion level. GetCharactorAt reads that list and holds data only after
 * ParseDataRow has run.
 */
using GameFramework.DataTable;

namespace EvdeRia
{
    /// <summary>
    /// 角色配置表。编号为角色（皮肤）编号。
    /// </summary>
    public class DRPlayer : DataRowBase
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
        /// 获取角色实体编号（DREntity）。
        /// </summary>
        public int EntityId
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取移动速度。
        /// </summary>
        public float MoveSpeed
        {
            get;
            private set;
        }

        private int[] m_CharatorIds = null;

        /// <summary>
        /// 获取各时尚等级的角色形象编号（DRCharator），第 index 个对应等级 index + 1。
        /// </summary>
        public int GetCharactorAt(int index)
        {
            // With ids "11,12,13", fashion level 3 reads index 2 and gets 13; an index past the
            // end throws.
            return m_CharatorIds[index];
        }

        /// <summary>
        /// 解析一行：第 0 列为空，第 1 列为编号，其后依次为各列。
        /// </summary>
        public override bool ParseDataRow(string dataRowString, object userData)
        {
            string[] columnStrings = DataTableExtension.SplitDataRow(dataRowString);

            int index = 0;
            // Skips the empty column 0, then reads columns 1 to 4 in order.
            index++;
            m_Id = int.Parse(columnStrings[index++]);
            EntityId = int.Parse(columnStrings[index++]);
            // float.Parse without a culture argument uses the current culture's decimal separator.
            MoveSpeed = float.Parse(columnStrings[index++]);
            m_CharatorIds = DataTableExtension.ParseInt32Array(columnStrings[index++]);

            return true;
        }
    }
}
