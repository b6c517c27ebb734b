/*
 * Helper extensions for the UI layer. There are coroutines that tween a CanvasGroup alpha or a
 * Slider value, and wrappers that resolve a numeric form id through the DRUIForm data table into
 * an asset name before checking, fetching or opening forms. There is also localized text
 * assignment that falls back to the raw key, a dialog opener that can skip the UI entirely, and
 * asynchronous sprite loading from a texture asset into an Image.
 */
using GameFramework;
using GameFramework.UI;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public static class UIExtension
    {

        public static IEnumerator FadeToAlpha(this CanvasGroup canvasGroup, float alpha, float duration)
        {
            float time = 0;
            float originalAlpha = canvasGroup.alpha;
            // With a duration of 0 or less the loop never runs, and the alpha is set straight to
            // the target without waiting a frame.
            while (time < duration)
            {
                time += Time.deltaTime;
                canvasGroup.alpha = Mathf.Lerp(originalAlpha, alpha, time / duration);
                yield return new WaitForEndOfFrame();
            }
            // Lerp clamps its factor, so this final assignment guarantees the exact target value
            // once the loop ends.
            canvasGroup.alpha = alpha;
        }

        public static IEnumerator SmoothValue(this Slider slider, float value, float duration)
        {
            float time = 0;
            float originalValue = slider.value;
            while (time < duration)
            {
                time += Time.deltaTime;
                slider.value = Mathf.Lerp(originalValue, value, time / duration);
                yield return new WaitForEndOfFrame();
            }
            // As in FadeToAlpha, this snaps to the exact value, including when the duration is 0
            // or less.
            slider.value = value;
        }

        public static bool HasUIForm(this UIComponent uiComponent, UIFormId uiFormId, string uiGroupName = null)
        {
            return HasUIForm(uiComponent, (int)uiFormId, uiGroupName);
        }

        public static bool HasUIForm(this UIComponent uiComponent, int uiFormId, string uiGroupName = null)
        {
            // An id with no row in the data table counts as "not open" and does not raise an
            // error.
            DRUIForm drUIForm = GameEntry.DataTable.GetDataTable<DRUIForm>().GetDataRow(uiFormId);
            if (drUIForm == null)
            {
                return false;
            }
            string uiFormAssetName = AssetUtility.GetUIFormAsset(drUIForm.AssetName);
            // With no group name, every group is searched by asset name. Otherwise only the named
            // group is searched, and an unknown group gives false.
            if (string.IsNullOrEmpty(uiGroupName))
            {
                return uiComponent.HasUIForm(uiFormAssetName);
            }
            else
            {
                IUIGroup uiGroup = uiComponent.GetUIGroup(uiGroupName);
                if (uiGroup == null)
                {
                    return false;
                }
                return uiGroup.HasUIForm(uiFormAssetName);
            }
        }
        public static UGuiForm GetUIForm(this UIComponent uiComponent, UIFormId uiFormId, string uiGroupName = null)
        {
            return GetUIForm(uiComponent, (int)uiFormId, uiGroupName);
        }

        public static UGuiForm GetUIForm(this UIComponent uiComponent, int uiFormId, string uiGroupName = null)
        {
            DRUIForm drUIForm = GameEntry.DataTable.GetDataTable<DRUIForm>().GetDataRow(uiFormId);
            if (drUIForm == null)
            {
                return null;
            }
            string uiFormAssetName = AssetUtility.GetUIFormAsset(drUIForm.AssetName);
            UnityGameFramework.Runtime.UIForm uiForm = null;
            if (string.IsNullOrEmpty(uiGroupName))
            {
                uiForm = uiComponent.GetUIForm(uiFormAssetName);
                if (uiForm == null)
                {
                    return null;
                }

                // The result is null when the form's Logic is not a UGuiForm.
                return uiForm.Logic as UGuiForm;
            }

            IUIGroup uiGroup = uiComponent.GetUIGroup(uiGroupName);
            if (uiGroup == null)
            {
                return null;
            }

            uiForm = (UnityGameFramework.Runtime.UIForm)uiGroup.GetUIForm(uiFormAssetName);
            if (uiForm == null)
            {
                return null;
            }
            return uiForm.Logic as UGuiForm;
        }

        public static void CloseUIForm(this UIComponent uiComponent, UGuiForm uiForm)
        {
            uiComponent.CloseUIForm(uiForm.UIForm);
        }

        public static int? OpenUIForm(this UIComponent uiComponent, UIFormId uiFormId, object userData = null)
        {
            return OpenUIForm(uiComponent, (int)uiFormId, userData);
        }

        public static int? OpenUIForm(this UIComponent uiComponent, int uiFormId, object userData = null)
        {
            DRUIForm drUIForm = GameEntry.DataTable.GetDataTable<DRUIForm>().GetDataRow(uiFormId);
            if (drUIForm == null)
            {
                Log.Warning("Can not load UI form '{0}' from data table.", uiFormId.ToString());
                return null;
            }

            string uiFormAssetName = AssetUtility.GetUIFormAsset(drUIForm.AssetName);
            // Forms that do not allow multiple instances are skipped, returning null, while one is
            // still loading or already open.
            if (!drUIForm.AllowMultiInstance)
            {
                if (uiComponent.IsLoadingUIForm(uiFormAssetName))
                {
                    return null;
                }

                if (uiComponent.HasUIForm(uiFormAssetName))
                {
                    return null;
                }
            }

            // Uses a fixed load priority of 50. The return value is the serial id of the form
            // being opened.
            return uiComponent.OpenUIForm(uiFormAssetName, drUIForm.UIGroupName, 50, drUIForm.PauseCoveredUIForm, userData);
        }

        public static void OpenDialog(this UIComponent uiComponent, DialogParams dialogParams)
        {
            // Casting CurrentProcedure to ProcedureBase throws if the running procedure does not
            // derive from it.
            if (((ProcedureBase)GameEntry.Procedure.CurrentProcedure).UseNativeDialog)
            {
                OpenNativeDialog(dialogParams);
            }
            else
            {
                uiComponent.OpenUIForm(UIFormId.DialogForm, dialogParams);
            }
        }
        private static void OpenNativeDialog(DialogParams dialogParams)
        {
            // No dialog is shown here. The confirm callback, if any, runs at once with the
            // dialog's UserData.
            if (dialogParams.OnClickConfirm != null)
            {
                dialogParams.OnClickConfirm.Invoke(dialogParams.UserData);
            }
        }
        public static void SetLocalText(this TextMeshProUGUI textMeshProUGUI, string text, params object[] pars)
        {
            // A key missing from the localization table is shown as-is. For example,
            // ("Loading.progress", 45) is formatted with the localized template, while an unknown
            // key appears literally.
            if (GameEntry.Localization.HasRawString(text))
            {
                if (pars.Length > 0)
                    textMeshProUGUI.text = Utility.Text.Format(GameEntry.Localization.GetString(text), pars);
                else
                    textMeshProUGUI.text = GameEntry.Localization.GetString(text);
            }
            else
            {
                textMeshProUGUI.text = text;
            }
        }

        public static void SetImageSprite(string path, GameObject obj)
        {
            GameFramework.Resource.LoadAssetSuccessCallback LoadSuccessCallback = new GameFramework.Resource.LoadAssetSuccessCallback(LoadSuccess);
            GameFramework.Resource.LoadAssetFailureCallback LoadFailureCallback = new GameFramework.Resource.LoadAssetFailureCallback(LoadFail);
            string icon2dAssetName = AssetUtility.GetUISpriteAsset(path);
            // Loads at priority 60. The target GameObject is passed as user data so that the
            // callback knows which Image to fill.
            GameEntry.Resource.LoadAsset(icon2dAssetName, 60, new GameFramework.Resource.LoadAssetCallbacks(LoadSuccessCallback, LoadFailureCallback), obj);
        }

        public static void SetImageSprite(string path, GameObject obj, bool nativeSize)
        {
            GameFramework.Resource.LoadAssetSuccessCallback LoadSuccessCallback = new GameFramework.Resource.LoadAssetSuccessCallback(LoadSuccessWhithNativeSize);
            GameFramework.Resource.LoadAssetFailureCallback LoadFailureCallback = new GameFramework.Resource.LoadAssetFailureCallback(LoadFail);
            string icon2dAssetName = AssetUtility.GetUISpriteAsset(path);
            GameEntry.Resource.LoadAsset(icon2dAssetName, 60, new GameFramework.Resource.LoadAssetCallbacks(LoadSuccessCallback, LoadFailureCallback), obj);
        }
        public static void LoadSuccess(string assetName, object asset, float duration, object userData)
        {

            var obj = userData as GameObject;
            var tex = asset as Texture2D;
            // The sprite covers the whole texture with its pivot at the bottom-left corner. The
            // asset must be a Texture2D, and the target must have an Image component.
            var sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);

            obj.GetComponent<Image>().sprite = sprite;
        }
        private static void LoadFail(string assetName, GameFramework.Resource.LoadResourceStatus status, string errorMessage, object userData)
        {
            // A failure only logs a warning, and the Image keeps its current sprite.
            Debug.LogWarning(errorMessage);
        }
        public static void LoadSuccessWhithNativeSize(string assetName, object asset, float duration, object userData)
        {

            var obj = userData as GameObject;
            var tex = asset as Texture2D;
            var sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);

            obj.GetComponent<Image>().sprite = sprite;
            obj.GetComponent<Image>().SetNativeSize();

        }

        public static void SetLocalText(this TextMeshPro textMeshPro, string text)
        {

            // Unlike the TextMeshProUGUI overload, this has no fallback to the raw key and takes
            // no format arguments.
            textMeshPro.text = GameEntry.Localization.GetString(text);
        }
    }
}
