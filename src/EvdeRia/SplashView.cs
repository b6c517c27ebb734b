/*
 * Shows a splash screen with a loading bar. The value displayed is the larger of a simulated
 * progress and a real progress. Simulated progress can be advanced automatically each frame after
 * StartSimulate, and it never goes past 0.9, so only real progress can fill the bar. Every change
 * goes through UpdateProgress, which sets the target fill and the percentage text. Update then
 * eases the bar toward that target. The last active instance is exposed through the static
 * instance field. It is removed either at once with DestroySelf or after a short fade with
 * DestroySelfByAnim.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace EvdeRia
{
    public class SplashView : MonoBehaviour
    {
        /// <summary>
        /// The amount added per second while simulating. From 0, the 0.9 cap is reached after 9
        /// seconds.
        /// </summary>
        private readonly float simulateSpeed = 0.1f;
        private readonly float maxSimuProgressValue = 0.9f;
        public static SplashView instance;
        private CanvasGroup mainGroup;
        private CanvasGroup health;
        private GameObject progress;
        private Image progressBar;
        private TextMeshProUGUI progressTip;
        private bool simulate;
        private float progressValueToShow;
        public float SimuProgressValue;
        public float RealProgressValue;
        void Awake()
        {
            instance = this;
            this.mainGroup = this.transform.GetComponent<CanvasGroup>();
            this.health = this.transform.FindChildByChild("splash_health").GetComponent<CanvasGroup>();
            this.progress = this.transform.FindChildByChild("progress").gameObject;
            this.progressBar = this.transform.FindChildByChild("progressBar").GetComponent<Image>();
            this.progressTip = this.transform.FindChildByChild("progressTip").GetComponent<TextMeshProUGUI>();
        }

        // Start is called before the first frame update
        void Start()
        {
            UpdateProgress();
        }

        // Update is called once per frame
        void Update()
        {
            // Each frame moves the bar half of the remaining distance, so it depends on frame
            // rate. For example, going from 0 toward 0.8 gives 0.4, then 0.6, then 0.7.
            progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, progressValueToShow, 0.5f);
            if (!simulate) return;
            AddSimuProgress(simulateSpeed * Time.deltaTime);
        }

        public void ShowHealth(bool show)
        {
            health.alpha = show ? 1 : 0;
        }

        public void DestroySelf()
        {
            simulate = false;
            Destroy(this.gameObject);
        }

        public void StartSimulate()
        {
            simulate = true;
        }
        public void PauseSimulate()
        {
            simulate = false;
        }


        public void AddSimuProgress(float value)
        {
            // For example, 0.85 + 0.1 is clamped to 0.9, and a negative value cannot take it below
            // 0.
            SimuProgressValue = Mathf.Clamp(SimuProgressValue + value, 0f, maxSimuProgressValue);

            UpdateProgress();
        }
        public void SetRealProgress(float value)
        {
            // The value is added to the current real progress rather than replacing it, and the
            // result is clamped to 0..1.
            RealProgressValue = Mathf.Clamp01(RealProgressValue + value);
            UpdateProgress();
        }

        public void DestroySelfByAnim()
        {
            StartCoroutine(DismissAnim());
        }

        IEnumerator DismissAnim()
        {
            yield return new WaitForSeconds(0.6f);
            // The group fades to alpha 0.5 over 0.1 seconds, not to 0, before the object is
            // destroyed.
            yield return mainGroup.FadeToAlpha(0.5f, 0.1f);
            DestroySelf();
        }

        void UpdateProgress()
        {
            var progressValue = Mathf.Max(SimuProgressValue, RealProgressValue);
            progressValueToShow = progressValue;
            // When there is no progress yet, the whole progress group stays hidden.
            if (progressValue <= 0f)
            {
                this.progress.gameObject.SetActive(false);
                return;
            }
            else
            {
                if (!progress.activeInHierarchy)
                {
                    this.progress.gameObject.SetActive(true);
                }
            }
            // The percentage is floored, so 0.456 shows as 45.
            progressTip.SetLocalText("Loading.progress", Mathf.FloorToInt(progressValue * 100));
        }
    }
}
