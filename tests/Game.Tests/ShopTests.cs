/*
 * Tests the shop form's skin and bag pages: listing, locks, buying, random unlock, selection, the
 * video reward and saving. Each test begins with OpenShop, which restarts the harness, grants
 * diamonds and opens the skin page. Slots reads the scroller's item slots in item order, and Slot
 * and Press find or click one slot by item id. Unlocked reads the user's own skin and bag lists,
 * so assertions can check the form's view and the stored state side by side.
 */
using System.Linq;
using EnhancedUI.EnhancedScroller;
using EvdeRia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        private static UserComponent User => EvdeRia.GameEntry.User;

        /// <summary>
        /// Home with the given diamonds and the shop open on its skin page.
        /// </summary>
        private static void OpenShop(int diamonds)
        {
            // Start resets the user, so the shop sees exactly the diamonds granted here.
            GameHarness.Start();
            User.AddDiamond(diamonds);
            GameHarness.Run("click shopBtn", "wait 0.1");
        }

        /// <summary>
        /// The item slots of the scroller's rows that hold an item, in item order.
        /// </summary>
        private static RowCellView[] Slots()
        {
            // Slots whose container is inactive hold no item and are dropped. The rest are ordered
            // by DataIndex so they line up with table order.
            return GameHarness.Form<ShopForm>().GetComponentInChildren<EnhancedScroller>().Container
                .GetComponentsInChildren<RowCellView>().Where(slot => slot.container.activeSelf).OrderBy(slot => slot.DataIndex).ToArray();
        }

        private static RowCellView Slot(int itemId)
        {
            // Single fails the test if the id is missing or listed twice.
            return Slots().Single(slot => slot.CellData.itemData.Id == itemId);
        }

        private static void Press(int itemId)
        {
            // The click goes through the slot's CommonButton event, followed by a 0.1 s wait for
            // the form to react.
            Slot(itemId).GetComponent<CommonButton>().OnClick.Invoke();
            GameHarness.Run("wait 0.1");
        }

        private static bool Unlocked(int itemId)
        {
            // Skins and bags are searched together, so an id must appear once across both lists.
            return User.PlayerSkinInfo.Concat(User.BagSkinInfo).Single(item => item.Id == itemId).UnlockStatue == UnlockStatue.Unlock;
        }

        [Fact]
        public void SkinAndBagPagesListTheShopTablesItemsWithTheLockedOnesApart()
        {
            OpenShop(0);
            int[] skins = EvdeRia.GameEntry.DataTable.GetDataTable<DRShopSkin>().GetAllDataRows().Select(row => row.Id).ToArray();
            int[] bags = EvdeRia.GameEntry.DataTable.GetDataTable<DRShopBag>().GetAllDataRows().Select(row => row.Id).ToArray();

            Assert.Equal(skins, Slots().Select(slot => slot.CellData.itemData.Id));
            // Only the first item of each page starts unlocked: four skins and five bags.
            Assert.Equal(new[] { false, true, true, true }, Slots().Select(slot => slot.LockBg.gameObject.activeSelf));
            GameHarness.Run("click BagBtn");
            Assert.Equal(bags, Slots().Select(slot => slot.CellData.itemData.Id));
            Assert.Equal(new[] { false, true, true, true, true }, Slots().Select(slot => slot.LockBg.gameObject.activeSelf));
            GameHarness.Run("click SkinBtn");
            Assert.Equal(skins, Slots().Select(slot => slot.CellData.itemData.Id));
        }

        [Fact]
        public void BuyUnlocksThePickedSkinForItsCostAndPickingAnUnlockedSkinSavesIt()
        {
            OpenShop(1000);
            Press(1002);
            // Pressing the locked skin 1002 shows its 600 price but does not select it, so the
            // selection stays at 0.
            Assert.Contains("BuyGoldLable: 600", GameHarness.Run("screen"));
            Assert.Equal(0, User.GetPlayerIdSelected());

            GameHarness.Run("click BuyBtn");
            // 1000 − 600 = 400 diamonds remain, and buying also selects the skin.
            Assert.Equal(400, User.GetDiamond());
            Assert.True(Unlocked(1002));
            Assert.False(Slot(1002).LockBg.gameObject.activeSelf);
            Assert.Equal(1002, User.GetPlayerIdSelected());

            Press(1000);
            Assert.Equal(1000, User.GetPlayerIdSelected());
            // Pressing the still-locked 1003 leaves the selection on 1000.
            Press(1003);
            Assert.Equal(1000, User.GetPlayerIdSelected());

            // An item changed in the listed data is what Save keeps; a table row not stored yet is
            // added on the next launch without relocking the bought skin.
            User.PlayerSkinInfo.Single(item => item.Id == 1003).UnlockProgress = 50;
            User.PlayerSkinInfo.RemoveAll(item => item.Id == 1001);
            User.Save();
            // The relaunch reads back the list that Save wrote.
            GameHarness.Start(GameHarness.DataFolder);
            Assert.True(Unlocked(1002));
            Assert.Equal(50, User.PlayerSkinInfo.Single(item => item.Id == 1003).UnlockProgress);
            Assert.Contains(User.PlayerSkinInfo, item => item.Id == 1001);
        }

        [Fact]
        public void BuyAndRandomUnlockWithoutEnoughDiamondsLeaveEverythingAsItWas()
        {
            OpenShop(500);
            // Skin 1003 is expected to cost more than the 500 held, so the purchase is refused.
            Press(1003);
            GameHarness.Run("click BuyBtn", "click BagBtn");
            // At 499 diamonds the random unlock is expected to be unaffordable too. Both refusals
            // show the not-enough-diamonds toast, making two in total.
            User.AddDiamond(-1);
            GameHarness.Run("click RandomUnlock", "wait 2");

            Assert.Equal(499, User.GetDiamond());
            // Only the default skin 1000 and bag 2000 may be unlocked.
            Assert.DoesNotContain(User.PlayerSkinInfo.Concat(User.BagSkinInfo), item => item.Id != 1000 && item.Id != 2000 && item.UnlockStatue == UnlockStatue.Unlock);
            Assert.Equal(2, Debug.Lines.Count(line => line.StartsWith("[Java]") && line.Contains("ShowToast") && line.Contains("钻石不足")));
        }

        [Fact]
        public void RandomUnlockUnlocksOneLockedBagForTheConfiguredPriceAndPickingABagSavesIt()
        {
            OpenShop(1000);
            int price = EvdeRia.GameEntry.Config.GetInt("Shop.RandomUnlock");
            // The two-second wait lets the random unlock finish before anything is read.
            GameHarness.Run("click BagBtn", "click RandomUnlock", "wait 2");

            Assert.Equal(1000 - price, User.GetDiamond());
            int[] unlocked = User.BagSkinInfo.Where(item => item.Id != 2000 && item.UnlockStatue == UnlockStatue.Unlock).Select(item => item.Id).ToArray();
            // Exactly one non-default bag is unlocked, and it becomes the selected bag.
            Assert.Single(unlocked);
            Assert.Equal(unlocked[0], User.GetSelectedShoppingBagId());
            Assert.False(Slot(unlocked[0]).LockBg.gameObject.activeSelf);

            // Pressing the default bag, which is always unlocked here, selects it again.
            Press(2000);
            Assert.Equal(2000, User.GetSelectedShoppingBagId());
        }

        [Fact]
        public void VideoAddsTheConfiguredDiamondsAndCloseShowsTheRestOnHome()
        {
            OpenShop(10);
            int reward = EvdeRia.GameEntry.Config.GetInt("Shop.VideoAdd");
            GameHarness.Run("click VideoBtn", "wait 0.5");
            Assert.Equal(10 + reward, User.GetDiamond());
            // The reward is paid through the video ad call logged by the plug-in.
            Assert.Contains(Debug.Lines, line => line.Contains("NORROTIXPlug.playVideoAds"));

            string screen = GameHarness.Run("click CloseBtn", "screen");
            Assert.False(GameHarness.IsOpen("ShopForm"));
            // Closing the shop returns home, whose counter shows the new total.
            Assert.Contains("diamondText: " + (10 + reward), screen);
        }
    }
}
