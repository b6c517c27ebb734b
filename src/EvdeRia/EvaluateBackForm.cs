/*
 * Shows a prompt with three buttons: one sends the user to evaluation, one to feedback, and one
 * just closes. Listeners are attached once in OnInit. Every open adds to a show counter. Either
 * action button adds to a click counter before closing, so closing alone records no click.
 */
using NORROTIX;
using GameFramework;
using GameFramework.Event;
using GameFramework.Resource;
using ML;
using ML.Data;
using UnityEngine;
using UnityEngine.UI;

namespace EvdeRia
{
    public class EvaluateBackForm : UGuiForm
    {
        private CommonButton goEvaBtn;
        private CommonButton goFeedbackBtn;
        private CommonButton closeBtn;
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            goEvaBtn = CachedTransform.FindChildByChild("GoEva").GetComponent<CommonButton>();
            goFeedbackBtn = CachedTransform.FindChildByChild("GoFeedBack").GetComponent<CommonButton>();
            closeBtn = CachedTransform.FindChildByChild("Close").GetComponent<CommonButton>();

            goEvaBtn.OnClick.AddListener(OnEvaClick);
            goFeedbackBtn.OnClick.AddListener(OnFeedbackClick);
            closeBtn.OnClick.AddListener(OnCloseClick);
        }

        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Counted on every opening, since OnOpen runs each time the form is shown, not only
            // the first.
            GameEntry.User.AddEvaluateShowCount();
        }
        private void OnCloseClick()
        {
            Close();
        }

        private void OnFeedbackClick()
        {
            AppUserManager.Instance.GoFeedBack();
            GameEntry.User.AddEvaluateClickCount();
            Close();
        }

        private void OnEvaClick()
        {
            AppUserManager.Instance.GoEvaluate();
            GameEntry.User.AddEvaluateClickCount();
            Close();
        }
    }
}
