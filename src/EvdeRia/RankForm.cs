using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using protobuf;
using Google.Protobuf;
using TMPro;
using GameFramework;
using GameFramework.DataTable;
using UnityEngine.UI;
using ML;

namespace EvdeRia
{
    /// <summary>
    /// Post-level leaderboard: it adds this run's points, scrolls the list upward row by row as the
    /// player passes others, and offers a video that adds twice the points.
    /// </summary>
    public class RankForm : UGuiForm, IEnhancedScrollerDelegate
    {
        public RankCell RankCell;
        public EnhancedScroller Scroller;

        CommonButton retryBtn, videoBtn;
        Transform rankProgressTrans;
        RankCell MyCell;
        RankCellData[] rankCellDatas;
        RankCellData myRankCellData;
        RankSectionGrounp RankSectionGrounp;
        TextMeshProUGUI retryBtnText;
        TextMeshProUGUI videoText;
        float startScore;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            MyCell = UnityExtension.FindChildByChild(transform, "MyCell").GetComponent<RankCell>();
            retryBtn = UnityExtension.FindChildByChild(CachedTransform, "retryBtn").GetComponent<CommonButton>();
            videoBtn = UnityExtension.FindChildByChild(CachedTransform, "videoBtn").GetComponent<CommonButton>();
            retryBtnText = retryBtn.GetComponentInChildren<TextMeshProUGUI>();
            videoText = videoBtn.GetComponentInChildren<TextMeshProUGUI>();
            rankProgressTrans = UnityExtension.FindChildByChild(CachedTransform, "Progress");
            retryBtn.OnClick.AddListener(OnRetryClick);
            videoBtn.OnClick.AddListener(OnVideoClick);

            videoBtn.gameObject.SetActive(false);

            Scroller.Delegate = this;
        }





        /// <summary>
        /// Adds scoreAdd to the stored rank score, then animates the climb from the player's old
        /// row to the new one. Both buttons stay hidden until the animation ends.
        /// </summary>
        IEnumerator DelayScrolll(float scoreAdd, float delay,bool video)
        {
            retryBtn.gameObject.SetActive(false);
            videoBtn.gameObject.SetActive(false);
            yield return new WaitForSeconds(delay);
            //滚一下，就意味着，要设定一个新的值，通过唯一的办法，aedd
            GameEntry.User.AddRankScore(scoreAdd);
            // Must be read before SetRankIndex below changes the stored rank. It returns -1 if the
            // rank is not in the list, and then the loop below breaks at once.
            int oldIndex = GetMyIndexOnList();
            int newIndex = oldIndex;
            int targetRankIndex = GameEntry.User.GetRankIndex();
            // The list is ordered from best score down, so the first row the new score reaches marks
            // the new place; the player's own row counts, so a run without points keeps it. If no
            // row is reached, the place and the rank stay as they were.
            for (int i = 0; i < rankCellDatas.Length; i++)
            {
                var item = rankCellDatas[i];
                if (GameEntry.User.GetRankScore() >= item.Score)
                {
                    newIndex = i;
                    targetRankIndex = item.RankIndex;
                    break;
                }
            }

            GameEntry.User.SetRankIndex(targetRankIndex);

            // Steps cover the gap plus two more, and all steps share about two seconds. Example:
            // going from index 10 to 4 gives 8 steps of 0.25 s each; the loop stops early once the
            // target passes row 0.
            int dif = oldIndex - newIndex + 2;

            float dt = 2f / (dif);

         
            for (int i = 0; i < dif; i++)
            {

                int target = oldIndex - 1 - i;
                if(target < 0)
                {
                    break;
                }
                // While stepping, the player's cell takes the passed row's rank and score so the
                // section bar follows the climb.
                Scroller.JumpToDataIndex(target, 0, 0, true, EnhancedScroller.TweenType.linear, dt);

                //section 逻辑
                myRankCellData.RankIndex = rankCellDatas[target].RankIndex;
                myRankCellData.Score = rankCellDatas[target].Score;
                MyCell.SetData(myRankCellData);
                RankSectionGrounp.Update(myRankCellData.Score);



                yield return new WaitForSeconds(dt);
                GameEntry.Native.VibrateNormal();
                GameEntry.Sound.PlaySound(1028);

                
            }
            // Ends on the real stored values and keeps two rows above the player in view, clamped
            // at the top.
            myRankCellData = GetMyRankCellData();
            MyCell.SetData(myRankCellData);
            newIndex -= 2;
            if (newIndex < 0)
            {
                newIndex = 0;
            }
            Scroller.JumpToDataIndex(newIndex, 0, 0, true, EnhancedScroller.TweenType.linear);
            yield return new WaitForSeconds(2);
            // After the video reward the form closes straight away. The button reactivation below
            // still runs on the closed form.
            if (video)
            {
                Exit();
            }
            retryBtn.gameObject.SetActive(true);
            videoBtn.gameObject.SetActive(true);
        }


        /// <summary>
        /// Waits one frame so the layout settles before the sections are placed without tweening.
        /// </summary>
        IEnumerator DelayInitSection()
        {
            yield return new WaitForEndOfFrame();
            RankSectionGrounp.Init(GameEntry.User.GetRankScore(), false);
            // The points for this run are the run's diamonds times 1100; the video button offers
            // double that.
            float add = GameEntry.GameData.PlayerDiamondThisTime * 1100;

            startScore = add;

            string unit;
            double currentValue = MathUtil.ConvertToKMG(startScore, out unit, 1);
            UIExtension.SetLocalText(retryBtnText, "Rank_GetBtn", currentValue, unit);

            currentValue = MathUtil.ConvertToKMG(startScore * 2, out unit, 1);
            UIExtension.SetLocalText(videoText, "Rank_VideoBtn", currentValue, unit);
            yield return DelayScrolll(add, 1, false);
        }

        /// <summary>
        /// The order matters: the list and the player's data must be loaded before the scroller
        /// reloads, because the delegate reads rankCellDatas. The list starts scrolled to its last
        /// row.
        /// </summary>
        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Puts the player's cell last so it draws above the scrolling rows.
            MyCell.transform.SetAsLastSibling();
            rankCellDatas = GameEntry.User.GetRankList();
            myRankCellData = GetMyRankCellData();
            MyCell.SetData(myRankCellData);
            RankSectionGrounp = new RankSectionGrounp(rankProgressTrans);

            StartCoroutine(DelayInitSection());

            Scroller.ReloadData();
            Scroller.JumpToDataIndex(rankCellDatas.Length - 1, 0, 0, true, EnhancedScroller.TweenType.linear);
            retryBtn.gameObject.SetActive(false);
            videoBtn.gameObject.SetActive(false);
        }

        int GetMyIndexOnList()
        {
            int targetRankIndex = GameEntry.User.GetRankIndex();
            for (int i = 0; i < rankCellDatas.Length; i++)
            {
                if (rankCellDatas[i].RankIndex == targetRankIndex)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Also overwrites the myRankCellData field, so older references to it stop tracking the
        /// shown cell.
        /// </summary>
        RankCellData GetMyRankCellData()
        {
            myRankCellData = new RankCellData();
            myRankCellData.Nickname = "你";
            myRankCellData.RankIndex = GameEntry.User.GetRankIndex();
            myRankCellData.Score = GameEntry.User.GetRankScore();
            return myRankCellData;
        }

        void Exit()
        {
            CompleteGame();
        }

        private void CompleteGame()
        {
            GameEntry.UI.CloseUIForm(this);
            Game.instance.CompleteGame(null);
        }

        void OnRetryClick()
        {
            Exit();
        }

        /// <summary>
        /// A toast is shown when no video is ready. Only result code 0 grants the doubled points,
        /// which are added on top of those already given.
        /// </summary>
        void OnVideoClick()
        {

            if (!GameEntry.AD.IsVideoReady())
            {
                GameEntry.Native.ShowToast(GameEntry.Localization.GetString("ad_novideo"), 1);
                return;
            }

            GameEntry.AD.PlayVideo(new ADResultCallbacks((adResult) =>
            {
                if (adResult.Code == ADResult.SUCCESS)
                {
                    StartCoroutine(DelayScrolll(startScore * 2, 0, true));
                }
            }), "UI_RankForm_ThreeTimesScore");
        }


        #region EnhancedScroller Handlers
        /// <summary>
        /// This tells the scroller what the cell view will look like for that cell.
        /// </summary>
        /// <param name="scroller">The scroller that is requesting the cell view</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping</param>
        /// <returns>The cell for the scroller to use</returns>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // first, we get a cell from the scroller by passing a prefab.
            // if the scroller finds one it can recycle it will do so, otherwise
            // it will create a new cell.
            RankCell cellView = scroller.GetCellView(RankCell) as RankCell;

            // set the name of the game object to the cell's data index.
            // this is optional, but it helps up debug the objects in 
            // the scene hierarchy.
            cellView.name = "Cell " + dataIndex;

            // grab the RankCellData from the data in our main data model
            var element = rankCellDatas[dataIndex];

            // pass the RankCellData object to the cell view so it can display it
            cellView.SetData(element);

            // return the cell to the scroller
            return cellView;
        }

        /// <summary>
        /// This lets the scroller know the size that this cell view will be.
        /// </summary>
        /// <param name="scroller">The scroller requesting the info</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <returns>The size of the cell</returns>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // every cell has the same height
            return 62;
        }


        /// <summary>
        /// Gets the number of rows that will be displayed by this scroller
        /// </summary>
        /// <param name="scroller">The scroller requesting the data size</param>
        /// <returns>The number of rows this scroller can display</returns>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // we just pass the number of our rows
            return rankCellDatas.Length;
        }
        #endregion
    }
}
