/*
 * Builds the home screen. OnInit looks up child widgets by name once, wires their click handlers
 * and then calls InitSetting to build the settings panel. OnOpen runs on every showing: it resets
 * the panel, refreshes the diamond count and rebuilds the five-level progress strip and the two
 * theme images from the UI level index. The diamond label stays current through a
 * user-data-changed handler that OnOpen subscribes and OnClose unsubscribes. Three images also
 * count taps and act on every fifth one.
 */
using System.Collections.Generic;
using TMPro;
using GameFramework;
using GameFramework.Event;
using GameFramework.Localization;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

namespace EvdeRia
{
    public class HomeForm : UGuiForm
    {
        private CommonButton PrivacyBtn;
        private CommonButton UserAgreeBtn;
        private CommonButton ShopBtn;
        private CommonButton homeBtn;
        private TextMeshProUGUI diamondText;
        private Image HomeLevelProgress;
        private Image thame;
        private Image thameNext;
        private CommonButton thamePlugBtn, thamenextPlugBtn;
        /// <summary>
        /// Tap counters for the two theme images and the diamond widget. They live as long as the
        /// form and are never reset, so each action fires on the 5th, 10th, 15th tap and so on.
        /// </summary>
        private int ThamePlugCount, ThameNextPlugCount, DiamondPlugCount;
        private CommonButton MoreGameBtn;
        private CommonButton Setting;
        private CommonButton CloseSetting;
        private CommonButton MusicOn;
        private CommonButton MusicOff;
        private CommonButton SoundOn;
        private CommonButton SoundOff;
        private Image SettingWall;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);

            // GetOrAddComponent lets a plain child object serve as a button even when the prefab
            // gives it no CommonButton.
            MoreGameBtn = UnityExtension.FindChildByChild(CachedTransform, "MoreGameBtn").gameObject.GetOrAddComponent<CommonButton>();
            MoreGameBtn.OnClick.AddListener(() =>
            {
                NORROTIX.AppUserManager.Instance.JumpLeisureSubject();
            });

            thame = UnityExtension.FindChildByChild(CachedTransform, "thame").GetComponent<Image>();
            thameNext = UnityExtension.FindChildByChild(CachedTransform, "thameNext").GetComponent<Image>();

            // The same child objects that show the theme sprites also serve as tap targets.
            thamePlugBtn = UnityExtension.FindChildByChild(CachedTransform, "thame").gameObject.GetOrAddComponent<CommonButton>();
            thamePlugBtn.OnClick.AddListener(() =>
            {
                ThamePlugCount++;
                if (ThamePlugCount % 5 == 0)
                {
                    // Every fifth tap on the current theme image removes all stored settings.
                    GameEntry.Setting.RemoveAllSettings();
                }
            });
            thamenextPlugBtn = UnityExtension.FindChildByChild(CachedTransform, "thameNext").gameObject.GetOrAddComponent<CommonButton>();
            thamenextPlugBtn.OnClick.AddListener(() =>
            {
                ThameNextPlugCount++;
                if(ThameNextPlugCount % 5 == 0)
                {
                    // This form is passed as user data to the opened panel.
                    GameEntry.UI.OpenUIForm(UIFormId.NormalLevelPanel,this);
                }
            });
            // This uses GetComponent rather than GetOrAddComponent, so the diamond child must
            // already carry a CommonButton.
            UnityExtension.FindChildByChild(CachedTransform, "diamond").GetComponent<CommonButton>().OnClick.AddListener(() =>
            {
                DiamondPlugCount++;
                if (DiamondPlugCount % 5 == 0)
                {
                    GameEntry.User.AddDiamond(100000);
                }
            });

            homeBtn = UnityExtension.FindChildByChild(CachedTransform, "homeBtn").gameObject.GetOrAddComponent<CommonButton>();
            ShopBtn = UnityExtension.FindChildByChild(CachedTransform, "shopBtn").gameObject.GetOrAddComponent<CommonButton>();
            ShopBtn.OnClick.AddListener(() =>
            {
                GameEntry.Sound.PlaySound(1018);
                GameEntry.UI.OpenUIForm(UIFormId.ShopForm, this);
                GameEntry.Native.VibrateNormal();
            }); ;
          
            PrivacyBtn = UnityExtension.FindChildByChild(CachedTransform, "PrivacyText").gameObject.GetOrAddComponent<CommonButton>();
            PrivacyBtn.OnClick.AddListener(() =>
            {
                // The null-conditional call makes the tap do nothing when no ads manager instance
                // exists.
                NORROTIX.AdsManager.Instance?.JumpToPrivacyPolicyView();
            }); 
            UserAgreeBtn = UnityExtension.FindChildByChild(CachedTransform, "UserAgreementText").gameObject.GetOrAddComponent<CommonButton>();
            UserAgreeBtn.OnClick.AddListener(() =>
            {
                NORROTIX.AdsManager.Instance?.JumpToUserAgreementView();
            });
            UnityExtension.FindChildByChild(CachedTransform, "ageTip").gameObject.GetOrAddComponent<CommonButton>().OnClick.AddListener(() =>
            {
                NORROTIX.AppUserManager.Instance.ShowEligibleAgeAlertStatic();
            }); ;

            bool checkage = GameEntry.Localization.Language == Language.ChineseSimplified;
            checkage = true;
            PrivacyBtn.gameObject.SetActive(checkage);
            UserAgreeBtn.gameObject.SetActive(checkage);

            diamondText = UnityExtension.FindChildByChild(CachedTransform, "diamondText").GetComponent<TextMeshProUGUI>();
            HomeLevelProgress = UnityExtension.FindChildByChild(CachedTransform, "HomeLevelProgress").GetComponent<Image>();
            // Collects every TextMeshProUGUI under LevelTexts in hierarchy order. InitLevelData
            // numbers them consecutively, so their count sets how many levels the strip shows and
            // where the next block starts.
            CachedLevelTexts = UnityExtension.FindChildByChild(CachedTransform, "LevelTexts").GetComponentsInChildren<TextMeshProUGUI>().ToList();

            // This must run in OnInit, because OnOpen hides SettingWall and that field is only
            // assigned inside InitSetting.
            InitSetting();
        }


        
        /// <summary>
        /// Each toggle is a pair of buttons with only one visible at a time. Tapping the visible
        /// one swaps the pair and writes the matching flag on Game.instance. Both Off buttons start
        /// hidden whatever the stored flags hold.
        /// </summary>
        private void InitSetting()
        {
            SettingWall = UnityExtension.FindChildByChild(CachedTransform, "SettingWall").gameObject.GetOrAddComponent<Image>();
            SettingWall.gameObject.SetActive(false);
            Setting = UnityExtension.FindChildByChild(CachedTransform, "Setting").gameObject.GetOrAddComponent<CommonButton>();
            Setting.OnClick.AddListener(() =>
            {
                SettingWall.gameObject.SetActive(true);
            });
            CloseSetting = UnityExtension.FindChildByChild(CachedTransform, "CloseSetting").gameObject.GetOrAddComponent<CommonButton>();
            CloseSetting.OnClick.AddListener(() =>
            {
                SettingWall.gameObject.SetActive(false);
            });
            MusicOn = UnityExtension.FindChildByChild(CachedTransform, "MusicOn").gameObject.GetOrAddComponent<CommonButton>();
            // The handler reads MusicOff, which is assigned a few lines below. This works because
            // the lambda reads the field only when clicked, after InitSetting has finished.
            MusicOn.OnClick.AddListener(() =>
            {
                MusicOff.gameObject.SetActive(true);
                MusicOn.gameObject.SetActive(false);
                Game.instance.IsMusicOn = false;
            });
            MusicOff = UnityExtension.FindChildByChild(CachedTransform, "MusicOff").gameObject.GetOrAddComponent<CommonButton>();
            MusicOff.OnClick.AddListener(() =>
            {
                MusicOff.gameObject.SetActive(false);
                MusicOn.gameObject.SetActive(true);
                Game.instance.IsMusicOn = true;
            });
            MusicOff.gameObject.SetActive(false);
            SoundOn = UnityExtension.FindChildByChild(CachedTransform, "SoundOn").gameObject.GetOrAddComponent<CommonButton>();
            SoundOn.OnClick.AddListener(() =>
            {
                SoundOn.gameObject.SetActive(false);
                SoundOff.gameObject.SetActive(true);
                Game.instance.IsSoundOn = false;
            });
            SoundOff = UnityExtension.FindChildByChild(CachedTransform, "SoundOff").gameObject.GetOrAddComponent<CommonButton>();
            SoundOff.OnClick.AddListener(() =>
            {
                SoundOn.gameObject.SetActive(true);
                SoundOff.gameObject.SetActive(false);
                Game.instance.IsSoundOn = true;
            });
            SoundOff.gameObject.SetActive(false);
        }
        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Closes a settings panel left open from an earlier showing.
            SettingWall.gameObject.SetActive(false);
            string ch = NORROTIX.AdsManager.Instance.GetAppChannel();
            Debug.Log("渠道:" + ch);
            // string.Contains is ordinal and case sensitive, so only a lowercase match of the
            // channel text shows the more-games button.
            if (ch.Contains("oppo"))
            {
                MoreGameBtn.gameObject.SetActive(true);
            }
            else
            {
                MoreGameBtn.gameObject.SetActive(false);
            }
            // Paired with the Unsubscribe in OnClose, so the handler is registered only while the
            // form is open.
            GameEntry.Event.Subscribe(UserDataChangedEvent.EventId, OnUserDataChanged);
            //考虑到首页返回可能未消除，先隐藏回退按钮
            homeBtn.gameObject.SetActive(false);
            reloadData();   
            InitLevelData();
        }


        private void reloadData()
        {
            diamondText.text = string.Format("{0}", GameEntry.User.GetDiamond());
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
        }
        protected override void OnClose(bool isShutdown, object userData)
        {
            base.OnClose(isShutdown, userData);
            GameEntry.Event.Unsubscribe(UserDataChangedEvent.EventId, OnUserDataChanged);
        }
        private void OnUserDataChanged(object sender, GameEventArgs e)
        {
            reloadData();
        }
        List<Image> CachedImages = new List<Image>();
        List<TextMeshProUGUI> CachedLevelTexts = new List<TextMeshProUGUI>();
        private void InitLevelData()
        {
            int index = GameEntry.User.GetLevelIndexForUI();
            // Levels are grouped in blocks of five. For index 7, plugedLevelCount is 2 and start
            // is 6; for index 10 it is 0 and start is again 6. Indexes 6 to 10 therefore share the
            // block that starts at 6.
            int plugedLevelCount = index % 5;
            int start = plugedLevelCount == 0 ? index - 4 : index - plugedLevelCount + 1;

            // The 5f makes this a float division. Index 6 gives 0, 7 gives 0.2 and 9 gives 0.6,
            // while a multiple of five such as 10 jumps straight to 1.
            HomeLevelProgress.fillAmount = plugedLevelCount == 0 ? 1 : ((plugedLevelCount - 1) / 5f);

            for (int i = 0; i < CachedLevelTexts.Count; i++)
            {
                // Texts are labelled start, start+1, and so on in hierarchy order.
                CachedLevelTexts[i].text = string.Format("{0}", (start + i)); ;
            }

            // The current theme comes from the level scene row for the game-side index mapped from
            // the UI index. The sprite path is home/changjing followed by that row's ThemeId.
            DRLevel drLevel = DataTableHelper.GetLevelSceneData(GameEntry.User.GetLevelIndexForGame(index));
            UIExtension.SetImageSprite(string.Format("home/changjing{0}", drLevel.ThemeId.ToString()), thame.gameObject);

            // With start 6 and five texts, nextLevel is 11, the first level of the following
            // block, so thameNext previews that block's theme.
            int nextLevel = start + CachedLevelTexts.Count;
            DRLevel drNextLevel = DataTableHelper.GetLevelSceneData(GameEntry.User.GetLevelIndexForGame(nextLevel));
            UIExtension.SetImageSprite(string.Format("home/changjing{0}", drNextLevel.ThemeId.ToString()), thameNext.gameObject);

        }
    }
}
