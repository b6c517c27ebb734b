/*
 * Drives the three-tier section display beside the leaderboard. According to the score threshold
 * reached, it moves three section markers and the rank list, resizes a progress line and tints
 * every rank cell with that tier's color. The constructor finds the children by name, hooks the
 * scroller's instantiate and reuse callbacks, and parses the three hex colors. Init applies a tier
 * either instantly or with a 0.5 second tween; Update is Init with tweening and reports the tier
 * applied. Lock flags remember tiers already entered, so a tweened call for an unchanged tier does
 * nothing.
 */
using System.Collections.Generic;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace EvdeRia
{
    public class RankSectionGrounp
    {
        public Transform transform;
        RectTransform section1Trans, section2Trans, section3Trans;
        RectTransform rankTrans;
        RectTransform lineTrans;
        RankSectionItem sectionItem1, sectionItem2, sectionItem3;

        /// <summary>
        /// Index 0 holds the layout used for the highest tier; see DefaultPlace for the ordering.
        /// </summary>
        List<SectionPlaceData> DefaultPlaces;

        /// <summary>
        /// All three start locked, so the first call that reaches a tier always applies its layout.
        /// They are only ever set to false, so afterwards a tweened call for that same tier returns
        /// -1.
        /// </summary>
        bool lock1 = true, lock2 = true, lock3 = true;
        EnhancedScroller scroller;
        string[] cellColorStrs = { "#9C44E1", "#44B2FF", "#FFC75A" };
        Color[] cellColors = new Color[3];
        Color currentCellColor;
        public RankSectionGrounp(Transform transform)
        {
            this.transform = transform;
            DefaultPlaces = SectionPlaceData.DefaultPlace();
            section1Trans = UnityExtension.FindChildByChild(transform, "Section1") as RectTransform;
            section2Trans = UnityExtension.FindChildByChild(transform, "Section2") as RectTransform;
            section3Trans = UnityExtension.FindChildByChild(transform, "Section3") as RectTransform;
            lineTrans = UnityExtension.FindChildByChild(transform, "ProgressLine") as RectTransform;
            rankTrans = UnityExtension.FindChildByChild(transform, "ranklist") as RectTransform;
            scroller = rankTrans.GetComponentInChildren<EnhancedScroller>();
            // Cells the scroller creates or reuses after a tier change pick up currentCellColor
            // here. ChangeCellColor only reaches cells that exist when it runs.
            scroller.cellViewInstantiated = OnCellViewInstantiated;
            scroller.cellViewReused = OnCellViewReused;

            sectionItem1 = new RankSectionItem(section1Trans, 0);
            sectionItem2 = new RankSectionItem(section2Trans, 1);
            sectionItem3 = new RankSectionItem(section3Trans, 2);

            Color tempColor; //为什么不直接写Color.cosorHex呢，搜出来的都是2.0以前的引擎用法了
            ColorUtility.TryParseHtmlString(cellColorStrs[0], out tempColor);
            cellColors[0] = tempColor;
            ColorUtility.TryParseHtmlString(cellColorStrs[1], out tempColor);
            cellColors[1] = tempColor;
            ColorUtility.TryParseHtmlString(cellColorStrs[2], out tempColor);
            cellColors[2] = tempColor;
        }

        void OnCellViewReused(EnhancedScroller scroller, EnhancedScrollerCellView cellView)
        {
            (cellView as RankCell).SetColor(currentCellColor);
        }
        void OnCellViewInstantiated(EnhancedScroller scroller, EnhancedScrollerCellView cellView)
        {
            (cellView as RankCell).SetColor(currentCellColor);
        }

        /// <summary>
        /// 按分数以动画更新分段，返回解锁的分段索引，没有变化返回-1
        /// </summary>
        /// <param name="score"></param>
        /// <returns></returns>
        public int Update(float score)
        {
            return Init(score, true);
        }
        public int Init(float score, bool tween)
        {
            // Thresholds are checked from the highest down. A score of 2000000 fails section1
            // (5000000) but passes section2 (1000000), so tier index 1 is applied. Section3's
            // threshold of 0 means any non-negative score reaches at least tier index 2.
            float section1Score = 5000000, section2Score = 1000000, section3Score = 0;

            RankSectionData sectionData1 = new RankSectionData();
            sectionData1.TScore = section1Score;
            // Lock is true only while the threshold is above the score, so a score equal to the
            // threshold unlocks it.
            sectionData1.Lock = section1Score > score;
            sectionItem1.SetData(sectionData1);
            RankSectionData sectionData2 = new RankSectionData();
            sectionData2.TScore = section2Score;
            sectionData2.Lock = section2Score > score;
            sectionItem2.SetData(sectionData2);
            RankSectionData sectionData3 = new RankSectionData();
            sectionData3.TScore = section3Score;
            sectionData3.Lock = section3Score > score;
            sectionItem3.SetData(sectionData3);

            float tweenTime = 0.5f;
            // The first unlocked tier from the top is applied and returned, so lower tiers are not
            // touched.
            if (!sectionData1.Lock)
            {
                if (lock1 == sectionData1.Lock)
                {
                    // Without tweening, as in the form's initial call, the layout is reapplied
                    // even when the tier has not changed.
                    if (tween)
                    {
                        return -1; //没有变化，直接返回
                    }
                }

                lock1 = sectionData1.Lock;
                SectionPlaceData targetPlace = DefaultPlaces[0];
                section1Trans.DOAnchorPosY(targetPlace.section1y, tween ? tweenTime : 0);
                section2Trans.DOAnchorPosY(targetPlace.section2y, tween ? tweenTime : 0);
                section3Trans.DOAnchorPosY(targetPlace.section3y, tween ? tweenTime : 0);
                rankTrans.DOAnchorPosY(targetPlace.listy, tween ? tweenTime : 0);
                // The line width stays at 4 and only its height changes: 580 for the two upper
                // tiers and 180 for the lowest.
                lineTrans.DOSizeDelta(new Vector2(4, targetPlace.lineHeight), tween ? tweenTime : 0);
                // This recolors the cells that exist now, while currentCellColor covers cells
                // created or reused later.
                ChangeCellColor(cellColors[0]);
                currentCellColor = cellColors[0];
                return 0;
            }

            if (!sectionData2.Lock)
            {
                if (lock2 == sectionData2.Lock)
                {
                    if (tween)
                    {
                        return -1; //没有变化，直接返回
                    }
                }
                lock2 = sectionData2.Lock;
                SectionPlaceData targetPlace = DefaultPlaces[1];
                section1Trans.DOAnchorPosY(targetPlace.section1y, tween ? tweenTime : 0);
                section2Trans.DOAnchorPosY(targetPlace.section2y, tween ? tweenTime : 0);
                section3Trans.DOAnchorPosY(targetPlace.section3y, tween ? tweenTime : 0);
                rankTrans.DOAnchorPosY(targetPlace.listy, tween ? tweenTime : 0);
                lineTrans.DOSizeDelta(new Vector2(4, targetPlace.lineHeight), tween ? tweenTime : 0);
                ChangeCellColor(cellColors[1]);
                currentCellColor = cellColors[1];
                return 1;
            }

            if (!sectionData3.Lock)
            {
                if (lock3 == sectionData3.Lock)
                {
                    if (tween)
                    {
                        return -1; //没有变化，直接返回
                    }
                }
                lock3 = sectionData3.Lock;
                SectionPlaceData targetPlace = DefaultPlaces[2];
                section1Trans.DOAnchorPosY(targetPlace.section1y, tween ? tweenTime : 0);
                section2Trans.DOAnchorPosY(targetPlace.section2y, tween ? tweenTime : 0);
                section3Trans.DOAnchorPosY(targetPlace.section3y, tween ? tweenTime : 0);
                rankTrans.DOAnchorPosY(targetPlace.listy, tween ? tweenTime : 0);
                lineTrans.DOSizeDelta(new Vector2(4, targetPlace.lineHeight), tween ? tweenTime : 0);
                ChangeCellColor(cellColors[2]);
                currentCellColor = cellColors[2];
                return 2;
            }
            // Reached only when every threshold is above the score, which means a negative score.
            return -1;
        }

        void ChangeCellColor(Color color)
        {
            // The true argument also collects inactive RankCell children under the container.
            RankCell[] cells = scroller.Container.GetComponentsInChildren<RankCell>(true);
            foreach (var item in cells)
            {
                item.SetColor(color);
            }
        }
    }

    public class SectionPlaceData
    {
        public float section1y;
        public float section2y;
        public float section3y;
        public float listy;
        public float lineHeight = 0;

        public SectionPlaceData(float section1y, float section2y, float section3y, float listy, float lineHeight)
        {
            this.section1y = section1y;
            this.section2y = section2y;
            this.section3y = section3y;
            this.lineHeight = lineHeight;
            this.listy = listy;
        }

        /// <summary>
        /// Entries are added in reverse order of construction, so index 0 is data3 (the highest
        /// tier's layout) and index 2 is data1.
        /// </summary>
        public static List<SectionPlaceData> DefaultPlace()
        {
            List<SectionPlaceData> datas = new List<SectionPlaceData>();
            // Compared with data1, data2 moves section3 down to -582 and the list up to -159.
            // Data3 also moves section2 down to -498 and the list to -62.
            SectionPlaceData data1 = new SectionPlaceData(0, -92, -180, -247, 180);
            SectionPlaceData data2 = new SectionPlaceData(0, -92, -582, -159, 580);
            SectionPlaceData data3 = new SectionPlaceData(0, -498, -582, -62, 580);
            datas.Add(data3);
            datas.Add(data2);
            datas.Add(data1);

            return datas;
        }
    }
}
