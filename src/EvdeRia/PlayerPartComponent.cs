/*
 * Looks up rows of the DRPlayerPart data table by id or by key name. The table must already have
 * been created by the preload procedure.
 */
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    /// <summary>
    /// 角色配件组件：按编号或关键字从配件表（DRPlayerPart）取配件。表由启动流程加载。
    /// </summary>
    public class PlayerPartComponent : GameFrameworkComponent
    {
        /// <summary>
        /// 按配件编号取配件，没有时返回 null（编号 0 表示没有配件）。
        /// </summary>
        public DRPlayerPart GetDataById(int id)
        {
            return GameEntry.DataTable.GetDataTable<DRPlayerPart>().GetDataRow(id);
        }

        /// <summary>
        /// 按配件关键字取配件，没有时返回 null。
        /// </summary>
        public DRPlayerPart GetDataByKeyName(string keyName)
        {
            // Scans the rows with a predicate, so the first row whose KeyName matches is returned.
            return GameEntry.DataTable.GetDataTable<DRPlayerPart>().GetDataRow(part => part.KeyName == keyName);
        }
    }
}
