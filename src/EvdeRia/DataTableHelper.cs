// =========================================
// 描  述:解决GF不方便取得表的数据问题,在此封装.
//==========================================

using GameFramework.DataTable;
using ML;

namespace EvdeRia
{
    public class DataTableHelper
    {
       /// <summary>
       /// Returns the first DRFashionLevel row whose LevelIndex equals index, found by searching
       /// that field rather than by row id, so at least one row must match.
       /// </summary>
       public static DRFashionLevel GetDRFashionLevelByIndex(int index)
        {
            var table = GameEntry.DataTable.GetDataTable<DRFashionLevel>();
            return table.GetDataRows(fl => fl.LevelIndex == index)[0];
        }
        public static int GetFashionLevelCount()
        {
            var table = GameEntry.DataTable.GetDataTable<DRFashionLevel>();
            return table.Count;
        }
        /// <summary>
        /// Looks the DRLevel row up by its id and reads SceneName straight from it, so the id must
        /// exist in the table.
        /// </summary>
        public static string GetLevelSceneNameById(int id)
        {
           return GameEntry.DataTable.GetDataTable<DRLevel>().GetDataRow(id).SceneName;
        }
        public static int GetLevelCount()
        {
            return GameEntry.DataTable.GetDataTable<DRLevel>().Count;
        }
        public static DRLevel GetLevelSceneData(int id)
        {
            return GameEntry.DataTable.GetDataTable<DRLevel>().GetDataRow(id);
        }
        public static DRSceneTheme GetSceneTheme(int id)
        {
            return GameEntry.DataTable.GetDataTable<DRSceneTheme>().GetDataRow(id);
        }
        /// <summary>
        /// Returns the DRNickname rows in the order left by MathUtil.SortRandom, which is called on
        /// the same array that is returned.
        /// </summary>
        public static DRNickname[] SortRandomNickname()
        {
           var dataRows=  GameEntry.DataTable.GetDataTable<DRNickname>().GetAllDataRows();

            MathUtil.SortRandom(dataRows);

            return dataRows;
        }
    }
}
