/*
 * Keeps a set of items of which at most one is selected, tracked by SelectedIndex, where -1 means
 * none. Items register through AddItem, and their clicks come back into SelectIndex. SelectIndex
 * drops locked, out-of-range and repeated requests and lets the optional veto callback refuse the
 * change. It then stores the index, refreshes every item's state through Reload and raises the
 * change callback.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace EvdeRia
{
    public class MLRadioButtonGroup {

        /// <summary>
        /// <returns>是否切换到新组件上</returns>
        /// </summary>
        public delegate bool BeforeRadioSelected(int index);
        public delegate void OnRadioSelectedChanged(int index);

        public Transform transform;
        public List<MLRadioButtonItem> Items = new List<MLRadioButtonItem>();
        public int SelectedIndex = -1;
        public OnRadioSelectedChanged OnSelectedItemChanged;
        public BeforeRadioSelected BeforeItemSelected;
        public bool Lock = false;
        public MLRadioButtonGroup(Transform transform){
            this.transform = transform;
        }
        public void AddItem(MLRadioButtonItem item){
            item.Group = this;
            // The index is the list position at the time of adding, and Reload matches item.index
            // against SelectedIndex, so the two stay in step only while items are only appended.
            item.index = Items.Count;
            Items.Add(item);
        }

        public void SelectIndex(int index){
            if(Lock){
                return;
            }
            if(index<0){
                return;
            }
            if(index>=Items.Count){
                return;
            }
            if(SelectedIndex == index){
                return;
            }
            // With no veto callback attached, every request that passed the checks above goes
            // ahead.
            bool canSelect=true;
            if (BeforeItemSelected != null)
            {
                canSelect = BeforeItemSelected.Invoke(index);
            }
            if (!canSelect){
                return;
            }
            // The index is stored before Reload and the change callback, so both already see the
            // new selection.
            SelectedIndex = index;
            Reload();
            if(OnSelectedItemChanged!=null){
                OnSelectedItemChanged.Invoke(SelectedIndex);
            }
          
        }

        public void Reload()
        {
            for (var i = 0; i < Items.Count;i++ )
            {
                var item = Items[i];
                if (item.index == SelectedIndex)
                {
                    // The selected item gets OnSelected on every Reload, even if it was already
                    // selected.
                    item.OnSelected();
                }else{
                    // Items already in UnSelect are skipped, so OnUnSelected runs only on a real
                    // change; a fresh item still in None gets it on the first Reload.
                    if (item.State != MLRadioButtonItem.RadioButtonItemState.UnSelect)
                    {
                        item.OnUnSelected();
                    }
                   
                }
            }
        }
    }
}
