/*
 * Drives a recording overlay inside a UI transform. While it is active, a counter label ticks
 * upward every 0.1 seconds and a dot image fades out on a loop. Because RecView is not a
 * MonoBehaviour, its coroutine runs on Game.instance. Deactivating stops both the coroutine and
 * the fade.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

namespace EvdeRia
{

    public class RecView
    {

        private TextMeshProUGUI eyeText;
        private Image dotImg;
        private Transform transform;
        Coroutine iUpdate;
        Tweener fadeTweener;

        /// <summary>
        /// This is not reset when Active(true) is called again, so the count continues from where
        /// it stopped. It rises by about 10 per second, for example 100 to 110K.
        /// </summary>
        int eyeCount = 100;
        public RecView(Transform transform)
        {
            this.transform = transform;
            eyeText = transform.FindChildByChild("eyeText").GetComponent<TextMeshProUGUI>();
            dotImg = transform.FindChildByChild("recDot").GetComponent<Image>();
        }
        private void OnUpdate(float dt)
        {
            eyeCount++;
            eyeText.text = eyeCount + "K";
        }

        public void Active(bool active)
        {
            transform.gameObject.SetActive(active);
            if (active)
            {
                // Restores full alpha, because a fade killed part of the way through leaves the
                // dot partly transparent.
                dotImg.color = Color.white;
                iUpdate = Game.instance.StartCoroutine(Update());
                // A loop count of -1 repeats the fade forever, and each loop starts again from the
                // alpha it began with.
                fadeTweener = dotImg.DOFade(0, 0.5f).SetLoops(-1);
            }
            else
            {
                if (iUpdate != null)
                {
                    Game.instance.StopCoroutine(iUpdate);
                    iUpdate = null;
                }
                if (fadeTweener != null)
                {
                    // Kills every tween whose target is dotImg, not only the stored fadeTweener.
                    dotImg.DOKill();
                }
            }
        }

        IEnumerator Update()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                // OnUpdate ignores its dt argument, so the step is one unit per tick whatever the
                // frame time is.
                OnUpdate(Time.deltaTime);
            }
        }
    }
}
