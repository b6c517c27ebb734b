/*
 * Shows the failure screen for a level: the diamond count, the level label, a retry button that
 * appears after a delay, and a video button that skips the level after a rewarded ad. Both buttons
 * pass the GameResultArgs received at open to Game.instance.CompleteGame. The IsClick flag keeps
 * either button from acting twice while an action is in progress.
 */
using GameFramework;
using GameFramework.Event;
using ML.Data;
using ML;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvdeRia
{
    public class FailForm : UGuiForm
    {
        private TMPro.TextMeshProUGUI diamondText;
        private TMPro.TextMeshProUGUI levelText;
        private CommonButton retry;
        private CommonButton videoBtn;
        public GameResultArgs Data;
        protected Image CountDownMask;
        /// <summary>
        /// Seconds since open, clamped to DelayShowCloseTime; it drives the countdown mask.
        /// </summary>
        private float DelayShowCloseTimeAdd = 0;
        private float DelayShowCloseTime = 2f;
        /// <summary>
        /// Set by the first accepted press and cleared only when the video path fails, so a second
        /// tap cannot start a second completion.
        /// </summary>
        private bool IsClick;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            diamondText = CachedTransform.FindChildByChild("diamondText").GetComponent<TMPro.TextMeshProUGUI>();
            levelText = CachedTransform.FindChildByChild("levelText").GetComponent<TMPro.TextMeshProUGUI>();
            CountDownMask = CachedTransform.FindChildByChild("CountDownMask").GetComponent<Image>();
            retry = CachedTransform.FindChildByChild("retyrBtn").GetComponent<CommonButton>();
            retry.OnClick.AddListener(OnRetryClick);
            videoBtn = CachedTransform.FindChildByChild("videoBtn").GetComponent<CommonButton>();
            videoBtn.OnClick.AddListener(OnVideoClick);
        }

        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Per-open state is reset here because the form can be reopened; without this, a later
            // failure would start with a drained mask or blocked buttons.
            IsClick = false;
            CountDownMask.fillAmount = 1;
            DelayShowCloseTimeAdd = 0;
            Data = userData as GameResultArgs;
            levelText.SetLocalText("fail_level", GameEntry.User.GetLevelIndexForUI());
            retry.gameObject.SetActive(false);
            // Retry stays hidden until this coroutine ends, the same 2 s the mask takes to empty.
            StartCoroutine(DelayShowClose());
            // Paired with the Unsubscribe in OnClose, so the diamond text follows user data only
            // while the form is open.
            GameEntry.Event.Subscribe(UserDataChangedEvent.EventId, OnUserDataChanged);
            reloadData();
        }

        protected override void OnClose(bool isShutdown, object userData)
        {
            base.OnClose(isShutdown, userData);
            // Keeps a pending retry reveal from running after the form has closed.
            StopAllCoroutines();
            GameEntry.Event.Unsubscribe(UserDataChangedEvent.EventId, OnUserDataChanged);
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            DelayShowCloseTimeAdd += elapseSeconds;
            DelayShowCloseTimeAdd = Mathf.Clamp(DelayShowCloseTimeAdd, 0, DelayShowCloseTime);
            // With the 2 s default, after 0.5 s the fill is 1 - 0.5/2 = 0.75; the clamp holds it
            // at 0 after 2 s instead of going negative.
            CountDownMask.fillAmount = 1 - DelayShowCloseTimeAdd / DelayShowCloseTime;
        }

        private void reloadData()
        {
            diamondText.text = String.Format("{0}", GameEntry.User.GetDiamond());
        }

        private void OnUserDataChanged(object sender,GameEventArgs e)
        {
            reloadData();
        }

        private void OnRetryClick()
        {
            if (IsClick)
                return;
            IsClick = true;
            GameEntry.Sound.PlaySound(1018);
            Game.instance.CompleteGame(Data);
            GameEntry.Native.VibrateNormal();
        }

        private void OnVideoClick()
        {          
            if (IsClick)
                return;
            IsClick = true;
            GameEntry.Native.VibrateNormal();
            GameEntry.Sound.PlaySound(1018);
            if(!GameEntry.AD.IsVideoReady())
            {
                GameEntry.Native.ShowToast(GameEntry.Localization.GetString("ad_novideo"), 1);
                IsClick = false;
                return;
            }
            GameEntry.AD.PlayVideo(new ADResultCallbacks((adResult) =>
            {
                // Any result other than success re-enables the buttons without skipping.
                if (adResult.Code == ADResult.SUCCESS)
                {
                    // On a successful ad the next level is loaded first, then CompleteGame gets
                    // the same result data the retry button uses.
                    Game.GetInstance().CurrentGame.LoadNextLevel();
                    GameEntry.Sound.PlaySound(1018);
                    Game.instance.CompleteGame(Data);
                }
                else
                {
                    IsClick = false;
                }
            }), "UI_FailForm_SkipLevel");
        }

        private IEnumerator DelayShowClose()
        {
            yield return new WaitForSeconds(DelayShowCloseTime);
            retry.gameObject.SetActive(true);
        }
    }
}
