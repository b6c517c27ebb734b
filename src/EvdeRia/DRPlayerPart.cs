/*
 * Parses one player part row into an id, a key name and a raw part-type number. A second step,
 * Parse, turns that number into the PlayerPart value EPart, so callers run ParseDataRow first and
 * then Parse.
 */
using GameFramework.DataTable;

namespace EvdeRia
{
    /// <summary>
    /// 角色配件表。编号同时是配件实体编号（DREntity）。
    /// </summary>
    public class DRPlayerPart : DataRowBase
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
        /// 获取配件关键字。
        /// </summary>
        public string KeyName
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the raw column value until Parse turns it into EPart.
        /// </summary>
        private int m_PartType = 0;

        /// <summary>
        /// 获取配件部位。Parse 之后有效。
        /// </summary>
        public PlayerPart EPart
        {
            get;
            private set;
        }

        /// <summary>
        /// 把部位列（PartType）解析为配件部位 EPart，返回本行。
        /// </summary>
        public DRPlayerPart Parse()
        {
            // A plain enum cast: any int is stored as is, even one that matches no named
            // PlayerPart value.
            EPart = (PlayerPart)m_PartType;
            // Returning this lets a caller parse the row and use it in one expression.
            return this;
        }

        /// <summary>
        /// 解析一行：第 0 列为空，第 1 列为编号，其后依次为各列。
        /// </summary>
        public override bool ParseDataRow(string dataRowString, object userData)
        {
            string[] columnStrings = DataTableExtension.SplitDataRow(dataRowString);

            int index = 0;
            // Skips the empty column 0: "\t101\tHat\t2" gives Id 101, KeyName "Hat" and part type
            // 2.
            index++;
            m_Id = int.Parse(columnStrings[index++]);
            KeyName = columnStrings[index++];
            m_PartType = int.Parse(columnStrings[index++]);

            return true;
        }
    }
}
