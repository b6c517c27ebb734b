/*
 * Base row for DRShopSkin and DRShopBag: both tables have the same columns, an id, an unlock type
 * and an unlock cost, in order 1 to 3. The subclasses add nothing, so the two tables parse alike.
 */
using GameFramework.DataTable;

namespace EvdeRia
{
    /// <summary>
    /// 商店表的一行（皮肤表 DRShopSkin、购物袋表 DRShopBag 列相同）。
    /// </summary>
    public abstract class DRShopItem : DataRowBase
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
        /// 获取解锁方式（DragonLegend.ShopUnlockType）。
        /// </summary>
        public int UnLockType
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取解锁花费的钻石。
        /// </summary>
        public int UnLockValue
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
            // Skips the empty column 0: "\t3\t1\t200" gives Id 3, UnLockType 1 and UnLockValue
            // 200.
            index++;
            m_Id = int.Parse(columnStrings[index++]);
            // Stored as a plain int, so callers compare it with ShopUnlockType values cast to int.
            UnLockType = int.Parse(columnStrings[index++]);
            UnLockValue = int.Parse(columnStrings[index++]);

            return true;
        }
    }
}
