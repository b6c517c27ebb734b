/*
 * Runs the in-game HUD: a fashion bar and title, a level-progress bar with a marker, a diamond
 * counter and popup, and a progress panel that follows the player on screen. Each frame OnUpdate
 * eases the bars toward the current player's progress values and moves the panel toward the
 * player's top HUD point. Event handlers, subscribed in OnEnable and removed in OnDisable, react
 * to fashion level changes, stage and end-line events, diamond pickups, bag changes and user data
 * changes. The tutorial finger is replaced by the level-progress node once Game.instance reports
 * that the game has started.
 */
using DG.Tweening;
using GameFramework;
using GameFramework.Event;
using ML;
using ML.Data;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static TapticPlugin.TapticManager;

namespace EvdeRia
{
    public class GameForm : UGuiForm
    {
        private Image bar;
        private RectTransform finger;

        private TMPro.TextMeshProUGUI fashionTitle;
        private TMPro.TextMeshProUGUI fashionBigTitle;
        private TextMeshProUGUI diamondText;
        private TextMeshProUGUI levelIndexText;
        private Transform skipBtn;
        /// <summary>
        /// Local width the level-progress marker travels as the fill goes from 0 to 1.
        /// </summary>
        private readonly float MaxProgressWidth = 275;

        private RecView recView;
        /// <summary>
        /// Accumulated update time; OnOpen does not reset it, so the finger's animation phase
        /// carries over between openings.
        /// </summary>
        private float elapseSecondsAddit = 0;
        private Transform progressT;
        private Transform diamondT;

        /// <summary>
        /// Target color that the fashion title, and the bar through it, fade toward each frame.
        /// </summary>
        private Color fashionLerpTitleColor;

        /// <summary>
        /// Punch tween kept alive after it finishes, so later bag changes can restart it rather
        /// than build a new one.
        /// </summary>
        Tweener progressPunchTweenr;

        private Camera uiCamera;
        private Camera mainCamera;

        private Coroutine hideDiamondCoroutine;
        private Transform ProgressNode;
        private Image LevelProgress;
        private RectTransform LevelProgressBag;
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            ProgressNode = CachedTransform.FindChildByChild("LevelProgressNode");
            bar = CachedTransform.FindChildByChild("bar").GetComponent<Image>();
            finger = CachedTransform.FindChildByChild("finger") as RectTransform;
            fashionTitle = CachedTransform.FindChildByChild("fashionTitle").GetComponent<TMPro.TextMeshProUGUI>();
            fashionBigTitle = CachedTransform.FindChildByChild("fashionBigTitle").GetComponent<TMPro.TextMeshProUGUI>();
            diamondText = CachedTransform.FindChildByChild("diamondText").GetComponent<TMPro.TextMeshProUGUI>();
            levelIndexText = CachedTransform.FindChildByChild("LevelIndex").GetComponent<TMPro.TextMeshProUGUI>();
            skipBtn = CachedTransform.FindChildByChild("skipBtn");
            progressT = CachedTransform.FindChildByChild("progress");
            diamondT = CachedTransform.FindChildByChild("diamond");
            recView = new RecView(CachedTransform.FindChildByChild("rec"));
            skipBtn.GetComponent<CommonButton>().OnClick.AddListener(OnSkipClick);
            LevelProgress = CachedTransform.FindChildByChild("LevelProgress").GetComponent<Image>();
            LevelProgressBag = CachedTransform.FindChildByChild("LevelProgressBag").GetComponent<RectTransform>();

            // The diamond icon's world position is recorded once at init and is not refreshed when
            // the form reopens.
            GameEntry.GameData.SetDiamondsTargetPos(CachedTransform.FindChildByChild("diamondIcon").position);
        }
        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Looked up by tag on every open; World2Screen uses it to map screen points into this
            // form.
            uiCamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
            bar.fillAmount = 0;
            LevelProgress.fillAmount = 0;
            ProgressNode.gameObject.SetActive(false);
            finger.parent.gameObject.SetActive(true);
            progressT.gameObject.SetActive(true);
            skipBtn.gameObject.SetActive(false);
            fashionBigTitle.gameObject.SetActive(false);
            diamondT.gameObject.SetActive(false);
            recView.Active(false);
            fashionTitle.fontSize = GameEntry.Config.GetFloat("Fashion.SamllTitleFontSize");
            reloadData();
            // Gives the title a defined target color from fashion level row 1 before any
            // level-change event arrives.
            ColorUtility.TryParseHtmlString(DataTableHelper.GetDRFashionLevelByIndex(1).TitleColor, out fashionLerpTitleColor);
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            elapseSecondsAddit += elapseSeconds;
            UpdateProgress();
            UpdateFinger(elapseSecondsAddit);
            Vector3 worldHudPos;
            if (Game.instance.CurrentGame.Player)
            {
                if (Game.instance.GameStart)
                {
                    finger.parent.gameObject.SetActive(false);
                    ProgressNode.gameObject.SetActive(true);
                }
                worldHudPos = Game.instance.CurrentGame.Player.GetHUDPosition(HUDPlace.Top).position;
                Vector3 progressPos = progressT.localPosition;
                // Each frame x closes 30% of the gap to the player's HUD point but y only 10%, so
                // vertical movement lags more; the step is per frame, not per second.
                progressPos.x = Mathf.Lerp(progressT.localPosition.x, World2Screen((RectTransform)CachedTransform, worldHudPos).x, 0.3f);
                progressPos.y = Mathf.Lerp(progressT.localPosition.y, World2Screen((RectTransform)CachedTransform, worldHudPos).y, 0.1f);
                progressT.localPosition = progressPos;
            }
        }

        protected override void OnClose(bool isShutdown, object userData)
        {
            base.OnClose(isShutdown, userData);
        }

        /// <summary>
        /// Subscriptions follow the GameObject's active state rather than OnOpen/OnClose.
        /// </summary>
        private void OnEnable()
        {
            GameEntry.Event.Subscribe(PlayerEventData.EventId, OnPlayerEvent);
            GameEntry.Event.Subscribe(UserDataChangedEvent.EventId, OnUserDataChanged);
            GameEntry.Event.Subscribe(PlayerBagChangeEvent.EventId, OnPlayerBagChanged);
        }
        private void OnDisable()
        {
            StopAllCoroutines();
            GameEntry.Event.Unsubscribe(PlayerEventData.EventId, OnPlayerEvent);
            GameEntry.Event.Unsubscribe(UserDataChangedEvent.EventId, OnUserDataChanged);
            GameEntry.Event.Unsubscribe(PlayerBagChangeEvent.EventId, OnPlayerBagChanged);
        }

        private void OnSkipClick()
        {
            Game.instance.SuccessGame(new GameResultArgs(true));
        }

        private void UpdateProgress()
        {
            if (Game.instance.CurrentGame.Player == null)
                return;
            // Each frame the bar closes 10% of the gap to the player's fashion progress; heading
            // from 0 toward 1 it reads 0.1, 0.19, 0.271.
            bar.fillAmount = Mathf.Lerp(bar.fillAmount, Game.instance.CurrentGame.Player.FashionLevelProgress, 0.1f);
            fashionTitle.color = Color.Lerp(fashionTitle.color, fashionLerpTitleColor, 0.1f);
            bar.color = fashionTitle.color;

            LevelProgress.fillAmount = Mathf.Lerp(LevelProgress.fillAmount, Game.instance.CurrentGame.Player.LevelProgress, 0.1f);
            // The marker sits at 275 times the displayed fill, so a fill of 0.4 puts it at x =
            // 110.
            LevelProgressBag.SetLocalPositionX(MaxProgressWidth * LevelProgress.fillAmount);
        }

        private void UpdateFinger(float t)
        {
            // Scaled by 240 and shifted by 90: a loop value of 0 puts the finger at x = 90, 0.5 at
            // 210 and 1 at 330.
            float fingerProgress = ML.MathUtil.LinearLoop01(t, 0, 0);
            fingerProgress = 240 * fingerProgress;
            fingerProgress += 90;
            finger.SetLocalPositionX(fingerProgress);
        }

        private void reloadData()
        {
            levelIndexText.SetLocalText("home_level", GameEntry.User.GetLevelIndexForUI());
            diamondText.text = string.Format("{0}", GameEntry.User.GetDiamond());
        }

        private void OnPlayerEvent(object sender, GameEventArgs e)
        {
            PlayerEventData playerEvent = (PlayerEventData)e;
            if (playerEvent.EType == PlayerEventType.LeveChanged)
            {
                DRFashionLevel dr = DataTableHelper.GetDRFashionLevelByIndex(playerEvent.Player.CurrentFashionLevelIndex);
                fashionTitle.SetLocalText(dr.LevelTitle);
                // The small title fades toward this new color through UpdateProgress, while the
                // big title takes it at once.
                ColorUtility.TryParseHtmlString(dr.TitleColor, out fashionLerpTitleColor);
                fashionBigTitle.SetLocalText(dr.LevelTitle);
                // Assigning the color restores the alpha that the previous sequence faded to 0, so
                // the big title shows again on the next change.
                fashionBigTitle.color = fashionLerpTitleColor;
                fashionBigTitle.gameObject.SetActive(true);
                fashionBigTitle.transform.localScale = Vector3.one;
                // Lasts 0.9 s in total: grow to double size in 0.2 s, hold for 0.4 s, fade out in
                // 0.3 s, then hide.
                var seq = DOTween.Sequence();
                seq.Append(fashionBigTitle.transform.DOScale(Vector3.one * 2, 0.2f).SetEase(Ease.InOutBack));
                seq.AppendInterval(0.4f);
                seq.Append(fashionBigTitle.DOFade(0, 0.3f));
                seq.OnComplete(() =>
                {
                    fashionBigTitle.gameObject.SetActive(false);
                });
            }
            else if (playerEvent.EType == PlayerEventType.GetStage)
            {
                recView.Active(true);
            }
            else if (playerEvent.EType == PlayerEventType.GetEndline)
            {
                progressT.gameObject.SetActive(false);
            }
            else if (playerEvent.EType == PlayerEventType.GetDiamond)
            {
                diamondT.gameObject.SetActive(true);
                // Restarting the timer keeps the diamond popup visible until 3 s after the most
                // recent pickup.
                if (hideDiamondCoroutine != null)
                {
                    StopCoroutine(hideDiamondCoroutine);
                }
                hideDiamondCoroutine = StartCoroutine(HideDiamond());
            }
        }
        private void OnPlayerBagChanged(object sender, GameEventArgs e)
        {
            // The first bag change creates the punch tween; later ones restart tweens on progressT
            // instead of stacking new ones.
            if (progressPunchTweenr != null)
            {
                progressT.DORestart(true);
                return;
            }
            progressPunchTweenr = progressT.DOPunchScale(Vector3.one * 0.3f, 0.1f, 1, 1).SetAutoKill(false);
        }
        private void OnUserDataChanged(object sender, GameEventArgs e)
        {
            reloadData();
        }

        private Vector3 World2Screen(RectTransform rect, Vector3 worldPosition)
        {
            // Projects the world point through the scene's main camera, then converts that screen
            // point into the rect's local space through the UI camera; z of the result is 0.
            Vector2 screenPosition = GameEntry.Scene.MainCamera.WorldToScreenPoint(worldPosition);
            Vector2 localPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screenPosition, uiCamera, out localPosition);
            return localPosition;
        }

        private IEnumerator delaySkip()
        {
            yield return new WaitForSeconds(2);
            skipBtn.gameObject.SetActive(true);
        }

        private IEnumerator HideDiamond()
        {
            yield return new WaitForSeconds(3);
            diamondT.gameObject.SetActive(false);
        }
    }
}
