/*
 * Shows one shop item slot inside a row: its image, lock overlay and selection highlight. SetData
 * binds a CellData and subscribes to its selection changes. A click calls OnSelected, which goes
 * through the selected delegate to the controller. The controller's change to Selected comes back
 * through SelectedChanged, which shows the highlight and saves the choice. Refresh, save and
 * unlock each have a bag version and a player version, chosen by the item's page type. Unlocking
 * writes the item back to the user data, selects it and refreshes it. Pointer events are passed on
 * to the other objects under the pointer.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class RowCellView : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        public GameObject container;
        public Image selectionPanel;
        /// <summary>
        /// Position of the bound item in the controller's full list; it is passed back on
        /// selection.
        /// </summary>
        public int DataIndex { get; private set; }

        public SelectedDelegate selected;

        public CellData CellData { get { return _data; } }
        private CellData _data;

        private CommonButton commonButton;



        public Transform SkinImage;
        public Transform LockBg;
        public void RefreshRowCellWithBag()
        {
            // The lock overlay shows only for a Lock status.
            this.LockBg.gameObject.SetActive(_data.itemData.UnlockStatue == UnlockStatue.Lock ? true : false);
            // The sprite is looked up by id, for example "shop/Bag/7" for item 7.
            UIExtension.SetImageSprite(string.Format("shop/Bag/{0}", _data.itemData.Id.ToString()), SkinImage.gameObject);
            // When this item is the user's stored bag choice, it is previewed on the player and
            // selected again, so showing the row restores the highlight.
            if (GameEntry.User.GetSelectedShoppingBagIdOrDefault() == _data.itemData.Id)
            {
                if (Game.GetInstance().CurrentGame.Player)
                {
                    Game.GetInstance().CurrentGame.Player.SetBagSelectId(_data.itemData.Id);
                }
                OnSelected();
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public void SaveDataWithbag()
        {
            // The preview is set even for locked items, but the choice is saved to user data only
            // once the item is unlocked.
            if (Game.GetInstance().CurrentGame.Player)
            {
                Game.GetInstance().CurrentGame.Player.SetBagSelectId(_data.itemData.Id);
            }
            if (_data.itemData.UnlockStatue != UnlockStatue.Unlock)
            {
                return;
            }
            GameEntry.User.SetBagIdSelect(_data.itemData.Id);
        }
        /// <summary>
        /// 解锁道具
        /// </summary>
        public void UnlockBagSkin()
        {
            // The status is set first so that the unlocked check in SaveDataWithbag passes; the
            // save is called directly because OnSelected causes no Selected change when the item
            // was already selected.
            ItemSetting currentItem = _data.itemData;
            currentItem.UnlockStatue = UnlockStatue.Unlock;
            GameEntry.User.BagSkinInfoItem = currentItem;

            //同时处理选择的状态
            OnSelected();
            //刷新另一个页面，这个页面刷新不靠pageview
            SaveDataWithbag();
            // The refresh hides the lock overlay now that the status is Unlock.
            RefreshPageView();
        }


        public void RefreshRowCellWithPlayer()
        {
            // Here the overlay shows for any status other than Unlock.
            this.LockBg.gameObject.SetActive(_data.itemData.UnlockStatue == UnlockStatue.Unlock ? false : true);
            UIExtension.SetImageSprite(string.Format("shop/Skin/{0}", _data.itemData.Id.ToString()), SkinImage.gameObject);
            if (GameEntry.User.GetPlayerIdSelectedOrDefault() == _data.itemData.Id)
            {
                
                // The stored skin choice is previewed on the player and selected again when the
                // row is shown.
                if (Game.GetInstance().CurrentGame.Player)
                {
                    Game.GetInstance().CurrentGame.Player.SetShopSelectId(_data.itemData.Id);
                }
               
                OnSelected();
            }
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        public void SaveDataWithPlayer()
        {

            // The preview comes before the lock check, so a locked skin can be tried on without
            // being saved.
            if (Game.GetInstance().CurrentGame.Player)
            {
                Game.GetInstance().CurrentGame.Player.SetShopSelectId(_data.itemData.Id);
            }

            //修改购买时需要的金币
            GameEntry.Event.Fire(this, new UnlockGoldRefreshEvent(_data.itemData.Cost));

            // The cost event above updates ShopForm's buy price for every skin, locked or not;
            // only unlocked skins are saved.
            if (_data.itemData.UnlockStatue != UnlockStatue.Unlock)
            {
                return;
            }

            GameEntry.User.SetPlayerIdSelect(_data.itemData.Id);

        }
        /// <summary>
        /// 解锁道具
        /// </summary>
        public void UnlockPlayerSkin()
        {
            // Same order as UnlockBagSkin: the status is set first so SaveDataWithPlayer stores
            // the choice, and the direct save covers an item that was already selected.
            ItemSetting currentItem = _data.itemData;
            currentItem.UnlockStatue = UnlockStatue.Unlock;
            GameEntry.User.PlayerSkinInfoItem = currentItem;
            //同时处理选择的状态
            OnSelected();
            //刷新另一个页面，这个页面刷新不靠pageview
            SaveDataWithPlayer();
            RefreshPageView();
        }

        void Start()
        {
            // Clicks come through a CommonButton, added if absent, and give feedback before the
            // selection.
            commonButton = UnityExtension.GetOrAddComponent<CommonButton>(gameObject);
            commonButton.OnClick.AddListener(() =>
             {
                 GameEntry.Native.VibrateNormal();
                 GameEntry.Sound.PlaySound(1018);
                 OnSelected();
             });
        }

        void OnEnable()
        {
        }



        void OnDestroy()
        {
            // Detaches from the bound CellData so that it stops calling into this destroyed view.
            if (this._data != null)
            {
                this._data.selectedChanged -= SelectedChanged;
            }
        }




        public void SetData(int dataIndex,
                            CellData data,
                            SelectedDelegate selected)
        {
            this.selected = selected;

            // with the container off, we can have empty cells for rows with
            // less items than others as the rows will remain the same height
            this.container.SetActive(data != null);

            // Unhooks the previous item first, because the scroller reuses row views for other
            // data.
            if (this._data != null)
            {
                this._data.selectedChanged -= SelectedChanged;
            }

            this.DataIndex = dataIndex;
            this._data = data;

            if (data != null)
            {
                // Removing the handler before adding it keeps a single subscription when the same
                // item is bound again.
                this._data.selectedChanged -= SelectedChanged;
                this._data.selectedChanged += SelectedChanged;
                // Syncs the highlight with the current flag; if the item is selected, this also
                // saves it.
                SelectedChanged(data.Selected);

                // The refresh may select the stored choice again through OnSelected.
                RefreshPageView();
            }
        }

        ///需要刷新当前行显示的是刷新背包和商城中不同逻辑的，这里分开处理用外部函数添加进去

        public void RefreshPageView()
        {
            if (_data == null)
                return;
            if (_data.pageType == PageType.Player)
            {
                RefreshRowCellWithPlayer();
            }
            else
            {
                RefreshRowCellWithBag();
            }

        }

        private void SelectedChanged(bool selected)
        {
            // The highlight follows the flag even when no item is bound.
            this.selectionPanel.gameObject.SetActive(selected);
            if (_data == null)
            {
                Debug.LogWarning(" data Miss! ");
                return;
            }
            // Only a newly selected item is saved; a deselection just hides the highlight.
            if (!selected)
                return;
            if (_data.pageType == PageType.Player)
            {
                SaveDataWithPlayer();
            }
            else
            {
                SaveDataWithbag();
            }
        }




        public void OnSelected()
        {
            // Player skins need a row in the DRPlayer table; without one, a toast is shown and the
            // selection is refused.
            if (this.CellData.pageType == PageType.Player)
            {
              
                var itemId = this.CellData.itemData.Id;
                var item = GameEntry.DataTable.GetDataTable<DRPlayer>().GetDataRow(itemId);
                if (item == null)
                {
                    GameEntry.Native.ShowToast(GameEntry.Localization.GetString("wait_Unlock"));
                    return;
                }
            }


            // The delegate is Controller.CellViewSelected, which selects this item by DataIndex
            // and deselects all the others.
            if (this.selected != null)
            {
                this.selected(this);

            }
        }


        public void ShowSelectionPanel(bool selected)
        {
            // Toggles only the highlight image without changing Selected; the random unlock
            // animation relies on this.
            this.selectionPanel.gameObject.SetActive(selected);
        }




        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            PassEvent(eventData, ExecuteEvents.pointerDownHandler);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            PassEvent(eventData, ExecuteEvents.pointerUpHandler);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A click is passed on both as a submit and as a pointer click.
            PassEvent(eventData, ExecuteEvents.submitHandler);
            PassEvent(eventData, ExecuteEvents.pointerClickHandler);
        }

        public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
            where T : IEventSystemHandler
        {
            // Every UI object under the pointer is collected, and the event is sent to each of
            // them except the current raycast target.
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(data, results);
            GameObject current = data.pointerCurrentRaycast.gameObject;
            for (int i = 0; i < results.Count; i++)
            {
                if (current != results[i].gameObject)
                {
                    ExecuteEvents.Execute(results[i].gameObject, data, function);
                }
            }

        }




    }
}
