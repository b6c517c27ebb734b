/*
 * Displays one leaderboard row. Awake caches the background image and the three labels found by
 * child name, SetData copies a RankCellData into the labels, and SetColor tints the background.
 * Ranks get a leading #, and scores are shortened by MathUtil.ConvertToKMG with two decimals plus
 * the unit suffix it returns.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using TMPro;
using UnityEngine.UI;
using GameFramework;
using GameFramework.DataTable;
using protobuf;
using ML;

namespace EvdeRia
{
    public class RankCell : EnhancedScrollerCellView
    {
        public TextMeshProUGUI rankText;
        public TextMeshProUGUI nickNameText;
        public TextMeshProUGUI scoreText;
        public RankCellData Data;
        Image image;
        string colorStr;
        void Awake()
        {
            image = transform.GetComponent<Image>();
            rankText = UnityExtension.FindChildByChild(transform, "RankText").GetComponent<TextMeshProUGUI>();
            nickNameText = UnityExtension.FindChildByChild(transform, "NameText").GetComponent<TextMeshProUGUI>();
            scoreText = UnityExtension.FindChildByChild(transform, "ScoreText").GetComponent<TextMeshProUGUI>();
        }

        /// <summary>
        /// Awake must have run first, since it fills the label fields this writes to. The data
        /// object is kept by reference in Data.
        /// </summary>
        public void SetData(RankCellData data)
        {
            Data = data;
            string unit = "";
            var value = MathUtil.ConvertToKMG(Data.Score, out unit, 2);
            rankText.text = string.Format("#{0}", Data.RankIndex);
            nickNameText.text = string.Format("{0}", Data.Nickname);
            scoreText.text = string.Format("{0}{1}", value, unit);
        }

        public void SetColor(Color color)
        {
            image.color = color;
        }

        public override void RefreshCellView()
        {
            base.RefreshCellView();
        }
    }

    /// <summary>
    /// Plain data for one row. The parameterless constructor leaves Nickname empty and the numbers
    /// at zero.
    /// </summary>
    public class RankCellData
    {
        public string Nickname = "";
        public int RankIndex;
        public float Score;
        public Color color;
        public RankCellData()
        {

        }
        public RankCellData(int rankIndex, string nickName, float score)
        {
            RankIndex = rankIndex;
            Nickname = nickName;
            Score = score;
        }
    }
}
