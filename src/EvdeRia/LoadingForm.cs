/*
 * Loading screen that waits one frame after opening and then hands the SuccessForm's result to
 * Game.CompleteGame. With any other user data it hands over null.
 */
using System.Collections;

namespace EvdeRia
{
    /// <summary>
    /// 过关后的加载界面：由过关界面打开（userData 为 SuccessForm），下一帧以过关结果完成本局，
    /// 完成时关闭所有界面并准备下一关。
    /// </summary>
    public class LoadingForm : UGuiForm
    {
        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // The as-cast gives null, rather than throwing, for anything that is not a
            // SuccessForm.
            SuccessForm successForm = userData as SuccessForm;
            StartCoroutine(CompleteGame(successForm != null ? successForm.Data : null));
        }

        private IEnumerator CompleteGame(GameResultArgs args)
        {
            // 等界面打开完成后再完成本局，因为完成本局会关闭所有界面（包括本界面）
            yield return null;
            Game.instance.CompleteGame(args);
        }
    }
}
