/*
 * Parses one scene theme row into a ground entity id, a camera background colour, a fog colour and
 * a fog density, in column order 2 to 5 after the id in column 1. The colours stay strings, so any
 * conversion to a colour value happens in the code that reads them.
 */
using GameFramework.DataTable;

namespace EvdeRia
{
    /// <summary>
    /// 场景主题配置表。
    /// </summary>
    public class DRSceneTheme : DataRowBase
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
        /// 获取地面实体编号（DREntity）。
        /// </summary>
        public int EntityId
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取相机背景色，如 #A0D8F0。
        /// </summary>
        public string CameraColor
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取雾颜色。
        /// </summary>
        public string FogColor
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取雾浓度。
        /// </summary>
        public float FogDensity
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
            // Skips the empty column 0: "\t1\t7\t#A0D8F0\t#FFFFFF\t0.02" gives Id 1 and EntityId
            // 7.
            index++;
            m_Id = int.Parse(columnStrings[index++]);
            EntityId = int.Parse(columnStrings[index++]);
            CameraColor = columnStrings[index++];
            FogColor = columnStrings[index++];
            // float.Parse without a culture argument reads the density with the current culture's
            // decimal separator.
            FogDensity = float.Parse(columnStrings[index++]);

            return true;
        }
    }
}
