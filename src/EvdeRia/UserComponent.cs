/*
 * Keeps the player's persistent profile, a single UserSetting object stored under the setting key
 * "Setting.User". It exposes counters, level progress, the selected skin and bag, a simulated
 * leaderboard, shop unlock states and a diamond balance. Init must run first: it loads the stored
 * object into userSetting and seeds any shop rows not yet stored. Every other member reads or
 * writes that same object through Data. Writers end in Save, which writes the whole object back
 * and, unless msg is false, fires UserDataChangedEvent; diamond changes only fire the event.
 */
using System;
using System.Linq;
using UnityEngine;

using UnityGameFramework.Runtime;

using GameFramework.Event;

namespace EvdeRia
{
    public class UserComponent : GameFrameworkComponent
    {
        /// <summary>
        /// Rank section thresholds, highest first. Nothing reads them.
        /// </summary>
        public static float RankSection1Score = 5000000000f;
        public static float RankSection2Score = 1000000000f;
        public static float RankSection3Score = 0;


        /// <summary>
        /// Holds the live profile; Init replaces it with the loaded one, and Data returns this same
        /// reference.
        /// </summary>
        [SerializeField]
        private UserSetting userSetting = null;
        /// <summary>
        /// Never read or written.
        /// </summary>
        private float cachedLastLoginTime = 0f;
        public void AddEvaluateClickCount()
        {

            Data.EvaluateClickCountToday++;
            Data.EvaluateClickCountAll++;
            // Passing msg false writes the profile but fires no UserDataChangedEvent.
            Save(msg:false);
        }
        public void AddEvaluateShowCount()
        {
            Data.EvaluateShowCountToday++;
            Data.EvaluateShowCountAll++;
            Save(msg: false);

        }
        public int GetEvaluateShowCountToday()
        {
            return Data.EvaluateShowCountToday;
        }
        public int GetEvaluateShowCountAll()
        {
            return Data.EvaluateShowCountAll;
        }
        public int GetEvaluateClickCountAll()
        {
            return Data.EvaluateClickCountAll;
        }
        /// <summary>
        /// Resets only the two daily counters; the lifetime totals stay.
        /// </summary>
        public void ClearEvaluateToday()
        {
            Data.EvaluateShowCountToday = 0;
            Data.EvaluateClickCountToday = 0;
            Save(msg: false);
        }

        /// <summary>
        /// Maps a level number to a table row index that wraps around the level table. A uiLevel of
        /// 0 means the stored LevelIndex is used as is; any other value is treated as 1-based and
        /// shifted down by one. With 5 levels, uiLevel 3 gives 2, and a stored LevelIndex of 7
        /// gives 7 % 5 = 2.
        /// </summary>
        public int GetLevelIndexForGame(int uiLevel = 0)
        {
            int realIndex =  uiLevel - 1 ;
            if (uiLevel == 0)
            {
                realIndex = Data.LevelIndex;
            }
  
            // 实际上做循环关卡
            realIndex = realIndex % DataTableHelper.GetLevelCount();
            return realIndex;
        }
        public int GetNextLevelIndexForGame()
        {
            // With 5 levels and LevelIndex 4, this wraps to 0.
            return (Data.LevelIndex + 1) % DataTableHelper.GetLevelCount();
        }
        public int GetLevelIndexForUI()
        {
            
            // Unlike the game index this is not wrapped, so it keeps growing past the table size;
            // LevelIndex 7 shows as 8.
            return Data.LevelIndex + 1;
        }
        public void AddLevel(int index = 1)
        {
            // Writes through userSetting, the same object Data returns, and saves with the change
            // event.
            userSetting.LevelIndex += index;
            Save();
        }


        public void AddGameCount()
        {
            // GameCountFromNowOn is never reset here; GameCountToday is cleared only by
            // ClearGameCountToday.
            Data.GameCountFromNowOn++;
            Data.GameCountToday++;
            Save(msg:false);
        }
        public int GetGameCountToday()
        {
            return Data.GameCountToday;
        }
        public void ClearGameCountToday()
        {
            Data.GameCountToday = 0;
            Save(msg:false);
        }
        public int GetPlayerIdSelected()
        {
            return Data.PlayerIdSelected;
        }
        /// <summary>
        /// A stored id of 0 means nothing was chosen yet, so the skin id from GameEntry.GameData is
        /// used instead.
        /// </summary>
        public int GetPlayerIdSelectedOrDefault()
        {
            var id = GetPlayerIdSelected();
            if (id == 0)
            {
                return GetDefaultPlayerId();
            }
            else
            {
                return id;
            }
        }
        public bool? SetPlayerIdSelect(int id)
        {
            // Because the comparison uses the default-filled id, picking the default skin while
            // nothing is stored returns false and leaves the stored id at 0. The method only ever
            // returns true or false, never null.
            if (GetPlayerIdSelectedOrDefault() == id)
            {
                return false;
            }
            Data.PlayerIdSelected = id;
            Save();
            return true;
        }
        public int GetDefaultPlayerId()
        {
            return GameEntry.GameData.GetDefaultPlayerSkinIdFromAB();
        }
        public RankCellData[] GetRankList()
        {
            // Score gap between neighbouring rows before the random offset is added.
            var rankSpace = 3000f;
            var currRankIndex = GetRankIndex();
            var allNicknames = DataTableHelper.SortRandomNickname();
            // The player sits third from the end, so two rows rank below them. With fewer than
            // three nicknames this index is negative and no row becomes the player.
            var myIndexInList = allNicknames.Length - 3;
            var currRankScore = GetRankScore();
            var allValueList = new RankCellData[allNicknames.Length];
            for (int i = 0; i < allNicknames.Length; i++)
            {
                var rankCell = new RankCellData();
                rankCell.Nickname = allNicknames[i].Nickname;
                // Rows above the player get smaller rank numbers and higher scores. With 10 names
                // the player is at index 7. With rank 500 and score 20000, row 0 gets rank 493 and
                // score 41000, and row 9 gets rank 502 and score 14000. Each score is then shifted
                // by a random amount with bounds -1500 and 1500.
                rankCell.RankIndex = currRankIndex - (myIndexInList - i);
                rankCell.Score = currRankScore + (myIndexInList - i) * rankSpace;
                rankCell.Score +=  ML.MathUtil.Random(-rankSpace / 2f, rankSpace / 2f);
                // The player's row overwrites the generated values with its own label, score and
                // rank, so it carries no random offset.
                if (i == myIndexInList)
                {
                    rankCell.Nickname = "你";
                    rankCell.Score = currRankScore;
                    rankCell.RankIndex = currRankIndex;
                }

                allValueList[i] = rankCell;
            }

            return allValueList;
        }
        public int GetRankIndex()
        {
            // A missing or non-positive rank is replaced by a random one with bounds 99990 and
            // 99999. Because SetRankIndex runs on every call, each read also saves and fires the
            // change event.
            int rank = Data.Rank <= 0 ? ML.MathUtil.Random(99990, 99999) : Data.Rank;
            SetRankIndex(rank);
            return Data.Rank;
        }
        public void SetRankIndex(int index)
        {
            // Ranks are clamped so they never go below 3; 1 becomes 3.
            if (index <= 3)
            {
                index = 3;
            }
            Data.Rank = index;
            Save();
        }
        public void AddRankIndex(int index)
        {
            // Subtracting moves the player up: rank 100 with index 10 becomes 90, while rank 5
            // with index 10 becomes -5 and is clamped to 3.
            var targetIndex = GetRankIndex() - index;
            SetRankIndex(targetIndex);
        }
        public float GetRankScore()
        {
            double score = Data.RankScore;
            // 第一次，设置一个随机数值
            if (score <= 0)
            {
                score = ML.MathUtil.Random(10000, 20000);
                Data.RankScore = score;
            }

            // Stored as double but returned as float, so large scores lose precision.
            return (float)Data.RankScore;
        }
        public void SetRankScore(float score)
        {
            Data.RankScore = score;
            Save();
        }
        public void AddRankScore(float score)
        {
            // Reading the current score first seeds the random start value if none exists; the sum
            // is then saved with the change event.
            var newScore = GetRankScore() + score;
            SetRankScore(newScore);
        }
        private void InitShopSkinInfo()
        {
            // Player skins are seeded before bags, and each newly added row is saved as it goes
            // through the item setters.
            InitPlayerSkinInfo();
            InitBagSkinInfo();
        }
        /// <summary>
        /// Skips seeding when the stored count already equals the table's row count. Otherwise it
        /// adds the rows not stored yet, with the table defaults; stored items keep their state.
        /// </summary>
        private void InitBagSkinInfo()
        {
            var dataRows = GameEntry.DataTable.GetDataTable<DRShopBag>().GetAllDataRows();
            if (GetUser().BagSkinInfo.Count == dataRows.Length)
                return;
            for (int i = 0; i < dataRows.Length; i++)
            {
                if (userSetting.BagSkinInfo.Exists(a => a.Id == dataRows[i].Id))
                    continue;
                GetItemSettingNormal(dataRows[i], out var item);
                BagSkinInfoItem = item;
            }
        }
        /// <summary>
        /// Same seeding as the bag version, but against the DRShopSkin table and PlayerSkinInfo.
        /// </summary>
        private void InitPlayerSkinInfo()
        {
            var skinDataRows = GameEntry.DataTable.GetDataTable<DRShopSkin>().GetAllDataRows();
            if (GetUser().PlayerSkinInfo.Count == skinDataRows.Length)

                return;
            for (int i = 0; i < skinDataRows.Length; i++)
            {
                if (userSetting.PlayerSkinInfo.Exists(a => a.Id == skinDataRows[i].Id))
                    continue;
                GetItemSettingNormal(skinDataRows[i], out var item);
                PlayerSkinInfoItem = item;
            }
        }
        /// <summary>
        /// Assigning a whole list replaces the stored list and saves with the change event;
        /// changing items inside the returned list does not save.
        /// </summary>
        public System.Collections.Generic.List<ItemSetting> PlayerSkinInfo
        {
            get
            {
                return userSetting.PlayerSkinInfo;
            }

            set
            {
                userSetting.PlayerSkinInfo = value;
                Save();
            }
        }
        public System.Collections.Generic.List<ItemSetting> BagSkinInfo
        {
            get
            {
                return userSetting.BagSkinInfo;
            }

            set
            {
                userSetting.BagSkinInfo = value;
                Save();
            }
        }
        /// <summary>
        /// Upserts by Id. A stored item with a matching non-zero Id gets the new cost and unlock
        /// fields copied in; otherwise the value is appended, so an item with Id 0 is always added
        /// as a new entry. Every set saves and fires the change event.
        /// </summary>
        public ItemSetting PlayerSkinInfoItem
        {
            set
            {
                var item = value;
                var targetItem = userSetting.PlayerSkinInfo.Where((a) => a.Id == item.Id).FirstOrDefault();

                if (targetItem != null && targetItem.Id != 0)
                {
                    targetItem.Id = item.Id;
                    targetItem.Cost = item.Cost;
                    targetItem.UnlockProgress = item.UnlockProgress;
                    targetItem.UnlockStatue = item.UnlockStatue;
                    targetItem.UnlockType = item.UnlockType;
                }
                else
                {
                    userSetting.PlayerSkinInfo.Add(item);
                }
                Save();

            }
        }
        /// <summary>
        /// Same upsert as PlayerSkinInfoItem, applied to BagSkinInfo.
        /// </summary>
        public ItemSetting BagSkinInfoItem
        {
            set
            {
                var item = value;
                var targetItem = userSetting.BagSkinInfo.Where((a) => a.Id == item.Id).FirstOrDefault();

                if (targetItem != null && targetItem.Id != 0)
                {
                    targetItem.Id = item.Id;
                    targetItem.Cost = item.Cost;
                    targetItem.UnlockProgress = item.UnlockProgress;
                    targetItem.UnlockStatue = item.UnlockStatue;
                    targetItem.UnlockType = item.UnlockType;
                }
                else
                {
                    userSetting.BagSkinInfo.Add(item);
                }
                Save();
            }
        }
        /// <summary>
        /// Builds the starting state of a skin from its table row: gold and video unlock types
        /// start locked at progress 0, and any other type keeps the ItemSetting defaults.
        /// </summary>
        private void GetItemSettingNormal(DRShopSkin data, out ItemSetting item)
        {
            item = new ItemSetting();
            item.Id = data.Id;
            item.Cost = data.UnLockValue;
            switch ((DragonLegend.ShopUnlockType)data.UnLockType)
            {
                case DragonLegend.ShopUnlockType.GoldUnlock:
                    item.UnlockType = UnlockType.GoldUnlock;
                    item.UnlockStatue = UnlockStatue.Lock;
                    item.UnlockProgress = 0;
                    break;
                case DragonLegend.ShopUnlockType.VideoUnlock:
                    item.UnlockType = UnlockType.VideoUnlock;
                    item.UnlockStatue = UnlockStatue.Lock;
                    item.UnlockProgress = 0;
                    break;
            }
            // The default player skin overrides whatever the table says and starts unlocked at
            // progress 100.
            if (data.Id == GetDefaultPlayerId())
            {
                item.UnlockType = UnlockType.Default;
                item.UnlockStatue = UnlockStatue.Unlock;
                item.UnlockProgress = 100;
            }
        }
        /// <summary>
        /// Bags take their unlocked state from the table's Default type rather than from the
        /// default player id.
        /// </summary>
        private void GetItemSettingNormal(DRShopBag data, out ItemSetting item)
        {
            item = new ItemSetting();
            item.Id = data.Id;
            item.Cost = data.UnLockValue;
            switch ((DragonLegend.ShopUnlockType)data.UnLockType)
            {
                case DragonLegend.ShopUnlockType.Default:
                    item.UnlockType = UnlockType.Default;
                    item.UnlockStatue = UnlockStatue.Unlock;
                    item.UnlockProgress = 100;
                    break;
                case DragonLegend.ShopUnlockType.GoldUnlock:
                    item.UnlockType = UnlockType.GoldUnlock;
                    item.UnlockStatue = UnlockStatue.Lock;
                    item.UnlockProgress = 0;
                    break;
                case DragonLegend.ShopUnlockType.VideoUnlock:
                    item.UnlockType = UnlockType.VideoUnlock;
                    item.UnlockStatue = UnlockStatue.Lock;
                    item.UnlockProgress = 0;
                    break;
            }
        }
        public int GetSelectedShoppingBagIdOrDefault()
        {
            var bagId = GetSelectedShoppingBagId();
            if (bagId == 0)
            {
                // A stored 0 means no bag was chosen, and 2000 is returned in its place.
                return 2000;
            }
            return bagId;
        }
        public int GetSelectedShoppingBagId()
        {
            return Data.ShoppingBagIdSelected;
        }
        public bool? SetBagIdSelect(int id)
        {
            // As with SetPlayerIdSelect, choosing the fallback bag while nothing is stored returns
            // false and keeps the stored 0.
            if (GetSelectedShoppingBagIdOrDefault() == id)
            {
                return false;
            }
            Data.ShoppingBagIdSelected = id;
            Save();
            return true;
        }
        public void Init()
        {
            // userSetting must be loaded before seeding, since the init methods add to its lists.
            userSetting = GetUser();
            InitShopSkinInfo();
        }

        public UserSetting Data
        {
            get { return userSetting; }
        }


        public UserSetting GetUser()
        {
            // When nothing is stored under "Setting.User", a fresh UserSetting with zero values
            // and empty lists is returned without being saved.
            var user = GameEntry.Setting.GetObject<UserSetting>("Setting.User", null);
            if (user == null)
            {
                return new UserSetting();
            }
            return user;
        }


        public void Save(bool msg = true)
        {
            // The whole profile is written on every save, not just the changed field.
            GameEntry.Setting.SetObject("Setting.User", userSetting);
            if (msg)
            {
                SendChangedEvent();
            }
        }
        private void Cached()
        {
            SendChangedEvent();
        }
        public void Clean()
        {
        }

        private void SendChangedEvent()
        {
            GameEntry.Event.Fire(this, new UserDataChangedEvent());
        }

        public bool UseDiamond(int count)
        {
            // Spends only when the balance covers the cost. With 10 diamonds, count 15 returns
            // false and changes nothing, while count 4 leaves 6.
            if (userSetting.Diamond - count >= 0)
            {
                AddDiamond(-count);
                return true;
            }
            else
            {
                return false;
            }
        }
        public void AddDiamond(int count = 1)
        {
            var all = userSetting.Diamond + count;
            // A count that would take the balance below zero stops it at 0; 5 plus -8 gives 0.
            if (all < 0)
            {
                all = 0;//Can't add negative
            }
            userSetting.Diamond = all;
            // Only fires the change event; the new balance reaches the setting store with the next
            // Save call.
            Cached();
        }
        public int GetDiamond()
        {
            return Data.Diamond;
        }

      
    }
    /// <summary>
    /// The whole profile, stored as one object by Save. Counters and ids start at 0, which the
    /// getters read as unset for rank, rank score, skin and bag.
    /// </summary>
    [Serializable]
    public class UserSetting
    {   
        public int EvaluateShowCountToday = 0;
        public int EvaluateShowCountAll = 0;
        public int EvaluateClickCountToday = 0;
        public int EvaluateClickCountAll = 0;
        public int LevelIndex = 0;
        public int GameCountFromNowOn = 0; 
        public int GameCountToday = 0; 
        public int PlayerIdSelected = 0; 
        public int Rank = 0;
        public double RankScore = 0;
        public int ShoppingBagIdSelected = 0;
        public int Diamond = 0;
        public System.Collections.Generic.List<ItemSetting> PlayerSkinInfo = new System.Collections.Generic.List<ItemSetting>();
        public System.Collections.Generic.List<ItemSetting> BagSkinInfo = new System.Collections.Generic.List<ItemSetting>();
    }



    //顺序，最好固定
    [Serializable]
    public class ItemSetting
    {
        public int Id = 0;
        public int Cost = 0;
        /// <summary>
        /// Seeding uses 0 for locked items and 100 for unlocked ones.
        /// </summary>
        [Range(0,100)]
        public int UnlockProgress = 0;
        public UnlockType UnlockType = UnlockType.Default;
        public UnlockStatue UnlockStatue = UnlockStatue.None;
    }

}
