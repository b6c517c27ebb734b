/*
 * Feeds the shop's item list to an EnhancedScroller as rows of numberOfCellsPerRow items.
 * LoadSkinData and LoadBagData rebuild the list from the user's skin or bag records and reload the
 * scroller. GetCellView hands each row view the shared list and a row offset, and CellViewSelected
 * leaves only the clicked item selected across the whole list.
 */
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using ML;

namespace EvdeRia
{
    public class Controller : MonoBehaviour, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Shared with every row view through SetData, so a selection change reaches items in every
        /// row.
        /// </summary>
        private SmallList<CellData> _data;

        public EnhancedScroller scroller;
        public EnhancedScrollerCellView cellViewPrefab;
        public int numberOfCellsPerRow = 6;
        public float CellSize = 550; // 一行纵向大小


        void Start()
        {
            // The delegate must be set before ReloadData inside LoadSkinData asks it for counts
            // and views.
            scroller.Delegate = this;
            LoadSkinData();
        }

        public void LoadSkinData()
        {
            if (_data != null)
            {
                _data.Clear();
                for (int i = 0; i < _data.Count; i++)
                {
                    _data[i].selectedChanged = null;
                }
            }

            _data = new SmallList<CellData>();//实例化一个SmallList  遵循ienumerator的泛型接口

            var players = GameEntry.User.PlayerSkinInfo;
            for (int i = 0; i < (players.Count); i++)
            {
                _data.Add(new CellData { itemData = players[i], pageType = PageType.Player });
            }
            scroller.ReloadData();
            // Only the skin load resets the scroller's page; LoadBagData keeps the current page.
            scroller.ResetPage();
        }

        public void LoadBagData()
        {

            if (_data != null)
            {
                _data.Clear();
                for (int i = 0; i < _data.Count; i++)
                {
                    _data[i].selectedChanged = null;
                }
            }

            _data = new SmallList<CellData>();//实例化一个SmallList  遵循ienumerator的泛型接口
            var datas = GameEntry.User.BagSkinInfo;
            for (int i = 0; i < (datas.Count); i++)
            {
                _data.Add(new CellData { itemData = datas[i], pageType = PageType.Bag });
            }
            scroller.ReloadData();
        }


        private void CellViewSelected(RowCellView cellView)
        {
            if (cellView == null) return;

            int index = cellView.DataIndex;

            for (int i = 0; i < _data.Count; i++)
            {
                // Every item is assigned, but the setter fires selectedChanged only where the
                // value flips, so at most the old item and the new item react.
                _data[i].Selected = (index == i);
            }
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Rounded up so that a partial row still appears: 13 items at 6 per row give 3 rows.
            return Mathf.CeilToInt(_data.Count / (float)numberOfCellsPerRow);
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return CellSize;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            CellView cellView = scroller.GetCellView(cellViewPrefab) as CellView;


            // Here dataIndex is a row number: row 2 starts at item 12 and is named "Cell 12 to
            // 17".
            var offset = dataIndex * numberOfCellsPerRow;
            cellView.name = "Cell " + offset + " to " + (offset + numberOfCellsPerRow - 1);
            cellView.SetData(ref _data, offset, CellViewSelected);
            return cellView;
        }





    }
}
