/*
 * Runs the shop window: a diamond balance, a skin page and a bag page shown through the
 * Controller's scroller. Its buttons buy the selected item, randomly unlock an item in the current
 * row, or play a video for diamonds. OnInit looks up the child widgets and wires the buttons.
 * OnOpen loads prices from config and subscribes to user data and price events, and OnClose undoes
 * the subscriptions, the player preview and the light rotation. Buy and random unlock act on the
 * row at the scroller's current page index.
 */
using System;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using GameFramework.Event;
using GameFramework.Resource;
using ML;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace EvdeRia
{
    public class ShopForm : UGuiForm
    {
        /// <summary>
        /// These are defaults: OnOpen replaces the first two from config, and BuyGoldOnce follows
        /// the selected skin's cost through UnlockGoldRefreshEvent.
        /// </summary>
        private int VideoGoldAddOnce = 1500;//广告获取金币增加数量
        private int RandomUnLockGold = 3000;//随机解锁金币需求
        private int BuyGoldOnce = 300;//购买和当前物品解锁要消耗的金币数量

        private TextMeshProUGUI diamondText; //钻石数量Lable
        private TextMeshProUGUI BuyGold;//解锁价格
        private TextMeshProUGUI RandomBuyGoldLable;//随机解锁价格
        private TextMeshProUGUI VideoGold;

        private CommonButton CloseBtn;
        private CommonButton BuyBtn;
        private CommonButton RandomUnlock;
        private CommonButton VideoBtn;
        private CommonButton SkinBtn;
        private CommonButton BagBtn;
        private CommonButton Mask;
        private Controller controller;

        /// <summary>
        /// Guards the page buttons so that a second click on the current page does nothing.
        /// </summary>
        private ShopPage shopPage; //当前商店页面

        //Scroller建议使用这种EnhancedScroller组件能支持的最小的面板，尽量减少Canvas.Rebuilding.Immediate这类函数的耗时
        private EnhancedScroller enhancedScroller;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            enhancedScroller = CachedTransform.GetComponentInChildren<EnhancedScroller>();

            //钻石文本
            diamondText = CachedTransform.FindChildByChild("diamondText").GetComponent<TextMeshProUGUI>();
            BuyGold = CachedTransform.FindChildByChild("BuyGoldLable").GetComponent<TextMeshProUGUI>();
            RandomBuyGoldLable = CachedTransform.FindChildByChild("RandomBuyGoldLable").GetComponent<TextMeshProUGUI>();
            VideoGold = CachedTransform.FindChildByChild("VideoGoldAdd").GetComponent<TextMeshProUGUI>();
            // The Controller holds the scroller's data, and the page buttons switch its list.
            controller = CachedTransform.FindChildByChild("Control").GetComponent<Controller>();
            Mask = CachedTransform.FindChildByChild("Mask").GetComponent<CommonButton>();

            //关闭按钮
            CloseBtn = CachedTransform.FindChildByChild("CloseBtn").GetComponent<CommonButton>();
            CloseBtn.OnClick.AddListener(OnCloseBtnClick);
            BuyBtn = CachedTransform.FindChildByChild("BuyBtn").GetComponent<CommonButton>();
            BuyBtn.OnClick.AddListener(OnBuyBtnClick);
            VideoBtn = CachedTransform.FindChildByChild("VideoBtn").GetComponent<CommonButton>();
            VideoBtn.OnClick.AddListener(OnVideoBtnClick);
            SkinBtn = CachedTransform.FindChildByChild("SkinBtn").GetComponent<CommonButton>();
            SkinBtn.OnClick.AddListener(OnSkinBtnClick);
            BagBtn = CachedTransform.FindChildByChild("BagBtn").GetComponent<CommonButton>();
            BagBtn.OnClick.AddListener(OnBagBtnClick);
            RandomUnlock = CachedTransform.FindChildByChild("RandomUnlock").GetComponent<CommonButton>();
            RandomUnlock.OnClick.AddListener(OnRandomUnlockClick);
            // The Mask starts hidden; ShowRandomUnlockBtn(false) shows it while a random unlock
            // runs.
            Mask.gameObject.SetActive(false);
            // Requests the skin page as the first page; it does nothing if shopPage already equals
            // ShopPage.skin.
            OnSkinBtnClick();
            GameEntry.GameData.SetDiamondsTargetPos(CachedTransform.FindChildByChild("diamondIcon").position);// 聚宝盆动画接收目标
        }

        protected override void OnOpen(object userData)
        {

            base.OnOpen(userData);

            // The prices are read again on every open, while BuyGoldOnce keeps its last value
            // until a skin is selected.
            RandomUnLockGold = GameEntry.Config.GetInt("Shop.RandomUnlock");//每次随机解锁消耗的金币数
            VideoGoldAddOnce = GameEntry.Config.GetInt("Shop.VideoAdd");//每次看视频广告 增加多少金币
            VideoGold.text = string.Format("+{0}", VideoGoldAddOnce);//随机金币获取数值框
            BuyGold.text = string.Format("{0}", BuyGoldOnce);//购买金币数值文字框
            RandomBuyGoldLable.text = string.Format("{0}", RandomUnLockGold);
            /// 玩家钻石 变化时  触发刷新页面
            GameEntry.Event.Subscribe(UserDataChangedEvent.EventId, OnUserDataChanged);
            // Both subscriptions are paired with Unsubscribe in OnClose, so handlers do not pile
            // up across opens.
            GameEntry.Event.Subscribe(UnlockGoldRefreshEvent.EventId, OnUnlockGoldRefresh);
            //刷数据
            reloadData();



            //开启皮肤界面
            //外观跟随皮肤改变而改变   选择哪个外观  传哪个外观的结果窗口中
            //设置决定游戏里的变化
            if (Game.GetInstance().CurrentGame.Player)
            {
                // Previews the stored skin on the player, then refreshes the current row so its
                // stored choice is highlighted again.
                Game.GetInstance().CurrentGame.Player.SetShopSelectId(GameEntry.User.GetPlayerIdSelectedOrDefault());
                RefreshPageView();
            }

            if (LevelReader.instance)
            {
                // Turns the light to 90 degrees while the shop is open; OnClose sets it back to 0.
                LevelReader.instance.LightTransform.SetLocalEulerY(90);
            }
        }

        protected override void OnClose(bool isShutdown, object userData)
        {
            base.OnClose(isShutdown, userData);

            // Stops any coroutine still running on this form.
            StopAllCoroutines();

            GameEntry.Event.Unsubscribe(UserDataChangedEvent.EventId, OnUserDataChanged);
            GameEntry.Event.Unsubscribe(UnlockGoldRefreshEvent.EventId, OnUnlockGoldRefresh);

            //关闭界面时 复原回退的物体
            if (Game.GetInstance().CurrentGame.Player)
            {
                Game.GetInstance().CurrentGame.Player.ClearAllShopData();
            }

            //视图移除时把灯光偏移的归回去
            if (LevelReader.instance)
            {
                LevelReader.instance.LightTransform.SetLocalEulerY(0);
            }
        }

        /// <summary>
        /// 用户数据变化后 刷新页面
        /// </summary>
        private void OnUserDataChanged(object sender, GameEventArgs e)
        {
            reloadData();
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        private void reloadData()
        {
            // Shows the plain diamond count, for example 4500.
            diamondText.text = string.Format("{0}", GameEntry.User.GetDiamond());
        }

        public void OnUnlockGoldRefresh(object sender, GameEventArgs e)
        {
            UnlockGoldRefreshEvent value = (UnlockGoldRefreshEvent)e;
            // The buy price becomes the cost carried by the event, which RowCellView sends when a
            // skin is selected.
            BuyGoldOnce = value.GoldCount;
            BuyGold.text = string.Format("{0}", BuyGoldOnce);
        }

        #region 按钮点击


        /// <summary>
        /// 关闭按钮点击回调
        /// </summary>
        private void OnCloseBtnClick()
        {
            ButtonClickFadeBack();
            GameEntry.UI.CloseUIForm(this);
            GameEntry.Native.VibrateNormal();
        }


        private void OnRandomUnlockClick()
        {
            ButtonClickFadeBack();
            // Each scroller row counts as a page, so the current page index is used as the data
            // index of the row to act on.
            CellView cellView = enhancedScroller.GetCellViewAtDataIndex(enhancedScroller.CurrentPageIndex) as CellView;

            // 扣除钻石
            if (GameEntry.User.GetDiamond() < RandomUnLockGold)
            {
                GameEntry.Native.ShowToast(GameEntry.Localization.GetString("gold_Noenough"));
                return;
            };
            // Both checks run before any diamonds are taken, so a refused click costs nothing.
            if (cellView.IsAllUnLock())
            {
                GameEntry.Native.ShowToast(GameEntry.Localization.GetString("all_Unlock"));
                return;
            }
            GameEntry.User.AddDiamond(-RandomUnLockGold);
            // Hides the random button and shows the Mask until the row's coroutine calls back with
            // true.
            ShowRandomUnlockBtn(false);
            cellView.RandomUnlock(new CallBackFunction(ShowRandomUnlockBtn));
        }

        /// <summary>
        /// 购买按钮 点击回调
        /// </summary>
        private void OnBuyBtnClick()
        {
            ButtonClickFadeBack();
            CellView cellView = enhancedScroller.GetCellViewAtDataIndex(enhancedScroller.CurrentPageIndex) as CellView;
            // 扣除钻石
            if (GameEntry.User.GetDiamond() < BuyGoldOnce)
            {
                GameEntry.Native.ShowToast(GameEntry.Localization.GetString("gold_Noenough"));
                return;
            };
            // True means no selected item in the row is still locked, which includes the case
            // where nothing is selected, so nothing is bought.
            if (cellView.IsUnlockSelectItem())
            {
                GameEntry.Native.ShowToast(GameEntry.Localization.GetString("Item_Unlock"));
                return;
            }
            // Diamonds are taken before the unlock: 1000 diamonds and a price of 300 leave 700.
            GameEntry.User.AddDiamond(-BuyGoldOnce);
            // 重置物体数据
            // 处理对应得物品显示
            cellView.UnlockSelectItem();

        }
        /// <summary>
        /// 视频按钮点击回调
        /// </summary>
        private void OnVideoBtnClick()
        {
            // The video check comes before the feedback, so when no video is ready the click only
            // shows a toast.
            if (!GameEntry.AD.IsVideoReady())
            {
                GameEntry.Native.ShowToast(GameEntry.Localization.GetString("ad_novideo"));
                return;
            }
            ButtonClickFadeBack();
            GameEntry.AD.PlayVideo(new ADResultCallbacks(adResult =>
            {
                // Only a successful result grants diamonds; any other result adds nothing.
                if (adResult.Code == ADResult.SUCCESS)
                {
                    //播放聚宝盆动画
                    //广播事件播放获得钱动画
                    int angleDev = 36;
                    float angle;
                    // Places ten diamond icons on a unit circle around the button, 36 degrees
                    // apart: i = 0 sits at +1 on x and i = 5 at -1, covering the full 360 degrees.
                    for (int i = 0; i < 10; i++)
                    {
                        angle = i * angleDev / Mathf.Rad2Deg;
                        Vector3 p = VideoBtn.transform.position + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);

                        GameEntry.DiamondHud.ShowDiamonHudFrom2D(p);
                    }

                    //加上钻石显示
                    GameEntry.User.AddDiamond(VideoGoldAddOnce);

                }
            }), "UI_ShopForm_Diamond");
        }

        /// <summary>
        /// 刷新当前页的显示
        /// </summary>
        private void RefreshPageView()
        {
            var view = (enhancedScroller.GetCellViewAtDataIndex(enhancedScroller.CurrentPageIndex)) as CellView;
            // The null check skips the refresh when no CellView is returned for the current page.
            if (view != null)
            {
                view.RefreshPageView();
            }
        }

        private void OnSkinBtnClick()
        {
            if (shopPage == ShopPage.skin)
            {
                return;
            }
            ButtonClickFadeBack();
            // button_2 marks the active tab and button_1 the inactive one.
            UIExtension.SetImageSprite("shop/button_2", SkinBtn.gameObject);
            UIExtension.SetImageSprite("shop/button_1", BagBtn.gameObject);
            shopPage = ShopPage.skin;
            controller.LoadSkinData();
            // The skin page uses the buy button, and the bag page below uses random unlock.
            ShowBuyUnLockBtn(true);
        }

        private void OnBagBtnClick()
        {
            if (shopPage == ShopPage.bag)
            {
                return;
            }
            ButtonClickFadeBack();
            UIExtension.SetImageSprite("shop/button_2", BagBtn.gameObject);
            UIExtension.SetImageSprite("shop/button_1", SkinBtn.gameObject);
            shopPage = ShopPage.bag;
            controller.LoadBagData();
            ShowRandomUnlockBtn(true);
        }

        public void ShowRandomUnlockBtn(bool show = true)
        {
            RandomUnlock.gameObject.SetActive(show);
            // show && !show is always false, so the buy button is hidden whichever value is
            // passed.
            BuyBtn.gameObject.SetActive(show && !show);
            // The Mask is on exactly when the random button is hidden.
            Mask.gameObject.SetActive(!show);
        }

        public void ShowBuyUnLockBtn(bool show = true)
        {
            // Mirrors ShowRandomUnlockBtn: here the random button is always hidden and the buy
            // button follows show.
            RandomUnlock.gameObject.SetActive(show && !show);
            BuyBtn.gameObject.SetActive(show);
            Mask.gameObject.SetActive(!show);
        }
        #endregion


        //添加触摸反馈
        public void ButtonClickFadeBack()
        {
            GameEntry.Native.VibrateNormal();
            GameEntry.Sound.PlaySound(1018);
        }

    }
    /// <summary>
    /// Carries the callback that CellView.RandomUnlock stores and calls with true when it finishes.
    /// </summary>
    public class CallBackFunction
    {
        public Action<bool> showRandomUnlockBtn;
        public CallBackFunction(Action<bool> showRandomUnlockBtn)
        {
            this.showRandomUnlockBtn = showRandomUnlockBtn;
        }
    }
}
