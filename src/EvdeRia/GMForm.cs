/*
 * A debug panel for jumping straight to a level. The typed text is checked by CheckLevelInput on
 * each change, at end of edit and on the Jump click. That check writes any problem into the error
 * label and returns either a level number or a sentinel. A result that is not rejected is written
 * to Game.instance.levelIndex, and the game is then driven through success and completion.
 */
using NORROTIX;
using GameFramework;
using GameFramework.Event;
using ML;
using ML.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static NORROTIX.AppUserListener;

namespace EvdeRia
{
    public class GMForm : UGuiForm
    {
        private TMP_InputField jumpLevelInput;
        private CommonButton jumpLevelBtn;
        private TextMeshProUGUI jumpLevelErrorText;
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            jumpLevelInput = CachedTransform.FindChildByChild("JumpLevelInput").GetComponent<TMP_InputField>();
            jumpLevelErrorText = CachedTransform.FindChildByChild("JumpError").GetComponent<TextMeshProUGUI>();
            jumpLevelBtn = CachedTransform.FindChildByChild("Jump").GetComponent<CommonButton>();

            jumpLevelInput.onEndEdit.AddListener(OnJumpLevelInputEndEdit);
            jumpLevelInput.onValueChanged.AddListener(OnJumpLevelInputValueChanged);
            jumpLevelInput.onSelect.AddListener(OnJumLevelSelect);
            jumpLevelBtn.OnClick.AddListener(OnJumpLevelClick);
            CachedTransform.FindChildByChild("Close").gameObject.GetOrAddComponent<CommonButton>()
                .OnClick.AddListener(OnCloseClick);
        }

        private void OnCloseClick()
        {
            Close();
        }

        private void OnJumLevelSelect(string content)
        {
            // Clears the previous validation message when the field gains focus.
            jumpLevelErrorText.text = "";
        }

        private void OnJumpLevelInputValueChanged(string content)
        {
            Debug.Log("input: " + content);
            CheckLevelInput(content);
        }

        private void OnJumpLevelClick()
        {
            int inputLevelIndex = CheckLevelInput(jumpLevelInput.text);
            // -100 marks rejected input; -1, from an input of 0, is not rejected and is stored as
            // the level index.
            if (inputLevelIndex == -100)
                return;
            Game.instance.levelIndex = inputLevelIndex;
            Game.instance.SuccessGame(null);
            // 因为成功画面UI不会跳转到下一个游戏，故这里自动触发一下
            Game.instance.CompleteGame(null);
        }


        private void OnJumpLevelInputEndEdit(string content)
        {
            Debug.Log("input: " + content);
            CheckLevelInput(content);
        }

        /// <summary>
        /// Returns -100 for empty, non-integer or out-of-range text, -1 for 0, and otherwise the
        /// number itself: "7" gives 7, " 0 " gives -1 after trimming, and "-3" and "26" give -100.
        /// </summary>
        private int CheckLevelInput(string content)
        {
            content = content.Trim();
            // 如果输入为空
            if (string.IsNullOrEmpty(content) || string.IsNullOrWhiteSpace(content))
            {
                jumpLevelErrorText.text = "输入的关卡不能为空";
                return -100;
            }

            int levelNum = 0;
            if (!int.TryParse(content, out levelNum))
            {
                jumpLevelErrorText.text = "输入错误：关卡数<color=#FF5368><size=48>不是整数</size></color>,请重新输入";
                return -100;
            }

            if (levelNum == 0)
            {
                jumpLevelErrorText.text = "输入为0，关卡将会按配置表往下读取";
                return -1;
            }
            // Zero has already returned above, so this rejects negatives and anything above 25.
            if (levelNum <= 0 || levelNum > 25)
            {
                jumpLevelErrorText.text = "输入错误：输入范围是<color=#FF5368><size=48>1 到 25</size></color>,请重新输入";
                return -100;
            }

            jumpLevelErrorText.text = "";
            return levelNum;
        }
    }
}
