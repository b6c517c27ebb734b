/*
 * Holds one rank-section row, finding its child objects by name under a Transform, and redraws it
 * from a RankSectionData. The lock flag picks which of the paired locked/unlocked children show
 * and sets the title size, and the score label appears only for a positive score.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace EvdeRia
{
    public class RankSectionItem
    {

        public Transform transform;
        public int index;
        public Transform lockTrans;
        public Transform unLockTrans;
        public Transform rightTrans;
        public Transform dotLockTRans;
        public Transform dotUnllockTRans;
        public TextMeshProUGUI scoreT;
        public TextMeshProUGUI titleText;


        /// <summary>
        /// Children are looked up by exact name once, here; a missing "score" or "title" child
        /// throws when GetComponent is called.
        /// </summary>
        public RankSectionItem(Transform transform, int index)
        {
            this.transform = transform;
            this.index = index;

            lockTrans = transform.Find("lock");
            unLockTrans = transform.Find("unlock");
            rightTrans = transform.Find("right");
            dotLockTRans = transform.Find("dot_lock");
            dotUnllockTRans = transform.Find("dot_unlock");
            scoreT = transform.Find("score").GetComponent<TextMeshProUGUI>();
            titleText = transform.Find("title").GetComponent<TextMeshProUGUI>();
        }

        public void SetData(RankSectionData data)
        {
            // Each lock/unlock pair gets opposite states, so exactly one of each pair is visible.
            dotLockTRans.gameObject.SetActive(data.Lock);
            dotUnllockTRans.gameObject.SetActive(!data.Lock);
            lockTrans.gameObject.SetActive(data.Lock);
            unLockTrans.gameObject.SetActive(!data.Lock);
            scoreT.gameObject.SetActive(data.TScore > 0);
            // The text is written even when the label is hidden, so a score of 0 leaves the label
            // inactive.
            string unit = "";
            double value = ML.MathUtil.ConvertToKMG(data.TScore, out unit, 0);
            scoreT.text = string.Format("{0}{1}", value, unit);

            // Locked rows use a 28 point title and unlocked rows use 30.
            titleText.fontSize = data.Lock ? 28 : 30;

        }

    }

    public class RankSectionData
    {
        public bool Lock;
        public float TScore;
    }
}
