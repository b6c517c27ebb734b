/*
 * Result screen after a won level. It offers the diamonds earned this round, either as they are or
 * multiplied through a rewarded video. A pointer swings on a sine wave, and the band its angle
 * falls in picks the multiplier shown. OnUpdate recomputes the multiplied total every frame and
 * counts the displayed figure up toward it. The plain collect button appears only after 2 seconds.
 * A video that completes grants the multiplied amount, stops the pointer, and leaves the form
 * after 2 more seconds. Both paths end by opening the loading form.
 */
using GameFramework.Localization;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace EvdeRia
{

    public class SuccessForm : UGuiForm
    {
        /// <summary>
        /// Band edges in degrees, in descending order. The pointer angle between angles[i] and
        /// angles[i+1] maps to mul[i+1], so 5 is in the centre and 2 at the edges.
        /// </summary>
        private readonly float[] angles = { 17.1f, 12.8f, 8.45f, 3.1f, -3.1f, -8.45f, -12.8f, -17.1f };
        private readonly int[] mul = { 2, 2, 3, 4, 5, 4, 3, 2 };
        private TextMeshProUGUI diamondText;
        private TextMeshProUGUI success_Get;
        private TextMeshProUGUI success_multiple;
        private TextMeshProUGUI success_multipleGet;
        private TextMeshProUGUI level;
        private Button diamondBtn;
        private Button VideoBtn;
        private RectTransform Pointer;
        private RectTransform Image;
        public GameResultArgs Data;
        protected bool ShowPointerAnim = true;
        protected readonly float MaxAngle = 17f;
        protected float addRotation = 0;
        private float curAngle;
        private int SuccessGet = 30;
        private int CurMultiple = 0;
        /// <summary>
        /// The multiplied total for the current pointer angle. CachedmultipleGet is the figure
        /// shown on screen as it catches up.
        /// </summary>
        private int multipleGet = 0;
        private int CachedmultipleGet = 0;
        private bool IsClick;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            success_Get = UnityExtension.FindChildByChild(this.CachedTransform, "success_Get").GetComponent<TextMeshProUGUI>();
            success_multiple = UnityExtension.FindChildByChild(this.CachedTransform, "success_multiple").GetComponent<TextMeshProUGUI>();
            success_multipleGet = UnityExtension.FindChildByChild(this.CachedTransform, "success_multipleGet").GetComponent<TextMeshProUGUI>();
            diamondText = UnityExtension.FindChildByChild(this.CachedTransform, "diamondText").GetComponent<TextMeshProUGUI>();
            level = UnityExtension.FindChildByChild(this.CachedTransform, "levelText").GetComponent<TextMeshProUGUI>();
            Pointer = UnityExtension.FindChildByChild(this.CachedTransform, "Pointer").GetComponent<RectTransform>();
            Image = UnityExtension.FindChildByChild(this.CachedTransform, "Image").GetComponent<RectTransform>();
            diamondBtn = UnityExtension.FindChildByChild(this.CachedTransform, "diamondBtn").GetComponent<Button>();
            diamondBtn.onClick.AddListener(OnDiamondClick);
            VideoBtn = UnityExtension.FindChildByChild(this.CachedTransform, "VideoBtn").GetComponent<Button>();
            VideoBtn.onClick.AddListener(OnVideoBtnClick);
        }
        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Gives the diamond-collect effects the screen position of the diamond icon as their
            // destination.
            GameEntry.GameData.SetDiamondsTargetPos(UnityExtension.FindChildByChild(this.CachedTransform, "diamondIcon").position);
            diamondBtn.gameObject.SetActive(true);
            IsClick = false;
            addRotation = 0f;
            SuccessGet = GameEntry.GameData.PlayerDiamondThisTime;
            ShowPointerAnim = true;
            Data = (userData as GameResultArgs);
            level.SetLocalText("success_level", GameEntry.User.GetLevelIndexForUI());
            GameEntry.Event.Subscribe(UserDataChangedEvent.EventId, OnUserDataChanged);
            this.reloadData();
            RefreshGoldUI();
            // The collect button stays hidden until DelayShowClose turns it on after 2 seconds.
            diamondBtn.gameObject.SetActive(false);
            StartCoroutine(DelayShowClose());
        }

        IEnumerator DelayShowClose()
        {
            yield return new WaitForSeconds(2f);
            diamondBtn.gameObject.SetActive(true);
        }
        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            PointerAnim(elapseSeconds);
        }
        protected override void OnClose(bool isShutdown, object userData)
        {
            base.OnClose(isShutdown, userData);
            StopAllCoroutines();
            // OnOpen subscribes on every open, so this is needed to keep handlers from piling up
            // across reopenings.
            GameEntry.Event.Unsubscribe(UserDataChangedEvent.EventId, this.OnUserDataChanged);
        }
        private void OnUserDataChanged(object sender, GameFramework.Event.GameEventArgs e)
        {
            reloadData();
        }
        private void reloadData()
        {
            diamondText.text = string.Format("{0}", GameEntry.User.GetDiamond());
        }

        private void PointerAnim(float elapseSeconds)
        {
            if (!ShowPointerAnim)
            {
                return;
            }
            // At 3 radians per second, one full swing takes about 2.09 seconds, and the angle
            // stays within ±17 degrees.
            addRotation += elapseSeconds * 3f;
            curAngle = Mathf.Sin(addRotation) * MaxAngle;
            Pointer.SetLocalEulerZ(curAngle);

            // Large gaps close by 10% per frame, for example from 30 toward 150: +12 gives 42. A
            // gap under 15, or any drop, snaps straight to the target.
            if (multipleGet - CachedmultipleGet < 15)
                CachedmultipleGet = multipleGet;
            else
                CachedmultipleGet += (int)((multipleGet - CachedmultipleGet) * 0.1f);
            RefreshGoldUI();
        }
        private void OnDiamondClick()
        {
            if (IsClick)
                return;

            IsClick = true;

            GameEntry.Native.VibrateNormal();
            GameEntry.Sound.PlaySound(SoundId.UI_FruitAppear);
            GameEntry.User.AddDiamond(SuccessGet);
            ExitForm();
        }
        private void OnVideoBtnClick()
        {
            if (IsClick)
                return;

            IsClick = true;

            // A pointer that is already stopped means a video is in progress, so the click is
            // ignored.
            if (!ShowPointerAnim)
            {
                return;
            }
            GameEntry.Native.VibrateNormal();
            GameEntry.Sound.PlaySound(SoundId.UI_FruitAppear);
            // Freezing the pointer fixes curAngle, so the multiplier computed after the ad matches
            // what the player saw.
            ShowPointerAnim = false;
            if (!GameEntry.AD.IsVideoReady())
            {
                GameEntry.Native.ShowToast(GameEntry.Localization.GetString("ad_novideo"));
                ShowPointerAnim = true;
                IsClick = false;
                return;
            }
            GameEntry.AD.PlayVideo(new ADResultCallbacks(adResult =>
            {
                if (adResult.Code == ADResult.SUCCESS)
                {
                    CurMultiple = CaculateMul();
                    multipleGet = SuccessGet * CurMultiple;
                    // Setting the displayed figure equal to the total skips the count-up
                    // animation.
                    CachedmultipleGet = multipleGet;
                    RefreshGoldUI();
                    var angleDev = 36;
                    for (var i = 0; i < 10; i++)
                    {
                        // Dividing by Rad2Deg converts degrees to radians. The ten steps of 36
                        // degrees give a full circle of spawn points one world unit around the
                        // button.
                        var angle = (i * angleDev) / Mathf.Rad2Deg;
                        var spawnPos = VideoBtn.transform.position + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f);
                        GameEntry.DiamondHud.ShowDiamonHudFrom2D(spawnPos);
                    }
                    GameEntry.User.AddDiamond(multipleGet);
                    diamondBtn.gameObject.SetActive(false);
                    StartCoroutine(ExitFormDelay());
                }
                else
                {
                    // A failed or skipped ad re-enables the buttons and the swinging pointer.
                    IsClick = false;
                    ShowPointerAnim = true;
                }
            }), "UI_RankForm_MultiTimesDiamond");


        }
        private void RefreshGoldUI()
        {
            // The multiplier and total are recomputed from the current angle on every refresh. The
            // label uses CachedmultipleGet so the number can animate.
            CurMultiple = CaculateMul();
            multipleGet = SuccessGet * CurMultiple;

            success_Get.SetLocalText("success_multipleGet", SuccessGet);
            success_multiple.SetLocalText("success_multiple", CurMultiple);
            success_multipleGet.SetLocalText("success_multipleGet", CachedmultipleGet);
        }

        private int CaculateMul()
        {
            for (int i = 0; i < angles.Length - 1; i++)
            {
                // Both comparisons are strict, so an angle exactly on a band edge gets mul[0]. For
                // example, 10 degrees falls between 12.8 and 8.45 and gives 3, and 0 degrees gives
                // 5.
                if (curAngle < angles[i] && curAngle > angles[i + 1])
                {
                    return mul[i + 1];
                }
            }
            return mul[0];
        }
        IEnumerator ExitFormDelay()
        {
            yield return new WaitForSeconds(2f);
            ExitForm();
        }


        private void ExitForm()
        {
            // Passes this form as user data to the loading form it opens.
            GameEntry.UI.OpenUIForm(UIFormId.LoadingForm, this);
        }

        private void CompleteGame()
        {
            Game.instance.CompleteGame(Data);
        }
    }
}
