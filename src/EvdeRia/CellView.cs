/*
 * Displays one scroller row of item slots and runs the unlock actions for that row. SetData fills
 * each RowCellView from the shared list, starting at the row's offset, and leaves slots past the
 * end of the list empty. The check methods scan the row's slots, and UnlockSelectItem and
 * RandomUnlock change them. RandomUnlock runs a coroutine that flashes candidate slots before
 * unlocking one, then reports back through the stored callback. ShopForm treats the row at the
 * scroller's current page index as the page these methods act on.
 */
using ML;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EvdeRia
{
    public class CellView : EnhancedScrollerCellView
    {
        //第一种  随机选择未解锁道具解锁
        //第二种 金币选择指定道具解锁
        private Action<bool> _CalllBackAction;
        /// <summary>
        /// Slots in display order; if the serialized array is empty, InitAllRowCellView fills it
        /// from the child transforms.
        /// </summary>
        public RowCellView[] rowCellViews;
        public void SetData(ref SmallList<CellData> data, int startingIndex, SelectedDelegate selected)
        {
            InitAllRowCellView();

            for (var i = 0; i < this.rowCellViews.Length; i++)
            {
                // Example: with six slots and startingIndex 12, the slots take items 12 to 17;
                // with 15 items, slots 3 to 5 get null and hide their container.
                var dataIndex = startingIndex + i;
                this.rowCellViews[i].SetData(dataIndex, dataIndex < data.Count ? data[dataIndex] : null, selected);
            }
        }

        private void InitAllRowCellView()
        {
            // Runs once: a non-empty array, serialized or built on an earlier call, is kept as it
            // is.
            if (this.rowCellViews.Length != 0)
            {
                return;
            }
            rowCellViews = new RowCellView[transform.childCount];
            for (int i = 0; i < transform.childCount; i++)
            {
                rowCellViews[i] = transform.GetChild(i).GetComponent<RowCellView>();
            }
        }

        /// <summary>
        /// 刷新当前页面的显示
        /// </summary>
        public void RefreshPageView()
        {
            for (int i = 0; i < rowCellViews.Length; i++)
            {
                // Only slots holding the selected item are refreshed.
                if (rowCellViews[i].CellData != null && rowCellViews[i].CellData.Selected)
                {
                    rowCellViews[i].RefreshPageView();
                }
            }
        }
        /// <summary>
        /// 是否全部解锁了
        /// </summary>
        public bool IsAllUnLock()
        {
            var unlockedCount = 0;
            for (int i = 0; i < rowCellViews.Length; i++)
            {
                // Empty slots count as unlocked, so a short final row can still report that
                // everything is unlocked.
                if (rowCellViews[i].CellData == null)
                {
                    unlockedCount++;
                    continue;
                }
                if (rowCellViews[i].CellData.itemData.UnlockStatue == UnlockStatue.Unlock)
                {
                    unlockedCount++;
                }
            }
            if (unlockedCount == rowCellViews.Length)
                return true;

            return false;
        }
        /// <summary>
        /// 是否解锁了 操作了选项
        /// </summary>
        /// <returns></returns>
        public bool IsUnlockSelectItem()
        {


            // Returns false only when a selected slot is still locked; a row with no selection, or
            // with a selected unlocked item, gives true.
            for (int i = 0; i < rowCellViews.Length; i++)
            {
                if (rowCellViews[i].CellData == null)
                {
                    continue;
                }

                if (!rowCellViews[i].CellData.Selected)
                {
                    continue;
                }
                if (rowCellViews[i].CellData.itemData.UnlockStatue == UnlockStatue.Unlock)
                {
                    continue;
                }
                if (rowCellViews[i].CellData.itemData.UnlockStatue != UnlockStatue.Unlock)
                {
                    return false;
                };

            }

            return true;
        }
        /// <summary>
        /// 解锁当前页面的道具
        /// </summary>
        public void UnlockSelectItem()
        {

            for (int i = 0; i < rowCellViews.Length; i++)
            {
                if (rowCellViews[i].CellData == null)
                {
                    continue;
                }

                if (!rowCellViews[i].CellData.Selected)
                {
                    continue;
                }
                // Each selected slot that is still locked is unlocked through UnlockPlayerSkin.
                if (rowCellViews[i].CellData.itemData.UnlockStatue != UnlockStatue.Unlock)
                {
                    rowCellViews[i].UnlockPlayerSkin();
                }
            }

        }
        /// <summary>
        /// 随机解锁
        /// </summary>
        /// <param name="action"></param>
        public void RandomUnlock(CallBackFunction action)
        {
            // The callback is stored before the check, so the early exit can also call it and
            // restore the buttons at once.
            _CalllBackAction = action.showRandomUnlockBtn;
            if (GetCanRandomIndexs().Count == 0)
            {
                if (_CalllBackAction != null)
                {
                    _CalllBackAction(true);
                }
                return;
            }
            StartCoroutine(IRandomUnlock());
        }

        public List<int> GetCanRandomIndexs()
        {
            List<int> indexList = new List<int>();
            for (int i = 0; i < rowCellViews.Length; i++)
            {
                // Candidates are positions within this row, not data indexes: filled slots whose
                // item is not yet unlocked.
                if (rowCellViews[i].CellData != null && rowCellViews[i].CellData.itemData.UnlockStatue != UnlockStatue.Unlock)
                    indexList.Add(i);
            }
            return indexList;
        }
        IEnumerator IRandomUnlock()
        {
            // The candidate positions pass through MathUtil.RandomArr, and the loop below cycles
            // through its result.
            int[] _indexs = MathUtil.RandomArr(GetCanRandomIndexs().ToArray());
            int _index = 0;
            var RandomCount = 10;

            // Ten highlight steps of 0.1 s each, or a single step when there is only one
            // candidate.
            RandomCount = _indexs.Length == 1 ? 1 : RandomCount;
            for (int i = 0; i < RandomCount; i++)
            {
                if (_index >= _indexs.Length)
                {
                    _index = 0;
                }


                for (int j = 0; j < rowCellViews.Length; j++)
                {
                    // Exactly one slot shows its selection panel per step, and all the others are
                    // hidden.
                    rowCellViews[j].ShowSelectionPanel(_indexs[_index] == j);
                }
                _index++;
                ButtonClickFadeBack();
                yield return new WaitForSeconds(0.1f);

            }

            // Clears the flashing highlight before the unlock, so the chosen slot's highlight then
            // comes only from the unlock path.
            for (int j = 0; j < rowCellViews.Length; j++)
            {
                rowCellViews[j].ShowSelectionPanel(false);
            }
            // The item unlocked is the last one highlighted. With three candidates the highlights
            // run 0,1,2,0,1,2,0,1,2,0 and position 0 is unlocked. With one candidate it is position 0.
            _index--;
            if (_index >= _indexs.Length)
            {
                _index = 0;
            }
            // Bag items go through UnlockBagSkin and other pages through UnlockPlayerSkin; both
            // store the item, select it and refresh it.
            if (rowCellViews[_indexs[_index]].CellData.pageType == PageType.Bag)
            {
                rowCellViews[_indexs[_index]].UnlockBagSkin();
            }
            else
            {
                rowCellViews[_indexs[_index]].UnlockPlayerSkin();
            }

            // Reports completion with true, which in ShopForm shows the random button again and
            // hides the Mask.
            if (_CalllBackAction != null)
            {
                _CalllBackAction(true);
            }
        }

        //添加触摸反馈

        public void ButtonClickFadeBack()
        {
            // Vibration plus sound 1018, the same feedback ShopForm and RowCellView give for their
            // buttons.
            GameEntry.Native.VibrateNormal();
            GameEntry.Sound.PlaySound(1018);
        }
    }
}
