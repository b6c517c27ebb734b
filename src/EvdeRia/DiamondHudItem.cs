/*
 * Shows a diamond icon that flies from a start point to the diamonds position stored in game data.
 * Each Init overload places the item from either a world position or a UI position, recentres the
 * text and starts the tween. Refresh only reports whether the tween's completion callback has
 * fired, so the owning component recycles the item about 1.7 s after Init.
 */
using DG.Tweening;
using GameFramework;
using GameFramework.ObjectPool;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class DiamondHudItem : MonoBehaviour
    {
        Canvas m_ParentCanvas;
        RectTransform m_CachedTransform;
        RectTransform m_ParentTransform;
        CanvasGroup m_CachedCanvasGroup;
        Camera uiCamera;
        private bool animCompleted = false;
        private TMPro.TextMeshProUGUI text;

        public void Init(RectTransform rectTransform, Vector3 _worldPosition)
        {
            m_ParentTransform = rectTransform;

            gameObject.SetActive(true);
            text.gameObject.SetActive(true);

            // The previous run left the text at the diamonds target and Reset does not move it
            // back, so each Init recentres it.
            text.transform.localPosition = Vector3.zero;
            Refresh();
            PlayAnim();

            var p = _worldPosition;
            Vector3 sp = GameEntry.Scene.MainCamera.WorldToScreenPoint(p);
            Vector2 lp;
            // The world position goes through the scene camera to screen space, then into the
            // parent rect's local space via the UI camera. If the conversion fails, the item stays
            // where it was.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_ParentTransform, sp, uiCamera, out lp))
            {
                m_CachedTransform.localPosition = lp;
            }
        }
        
        public void Init(RectTransform rectTransform,Vector2 _uiPos)
        {
            m_ParentTransform = rectTransform;

            gameObject.SetActive(true);
            text.gameObject.SetActive(true);

            text.transform.localPosition = Vector3.zero;
            Refresh();
            PlayAnim();
            // DOMove sets transform.position, so _uiPos is applied as a world-space position; the
            // zero duration makes the move immediate.
            m_CachedTransform.DOMove(_uiPos, 0);
        }

        public bool Refresh()
        {
            if (animCompleted)
                return false;


            return true;
        }

        public void Reset()
        {
            animCompleted = false;
            gameObject.SetActive(false);
        }

        void Awake()
        {
            m_CachedTransform = GetComponent<RectTransform>();
            text = transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>();
            uiCamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
            if (m_CachedTransform == null)
            {
                Log.Error("RectTransform is invalid.");
                return;
            }

            m_CachedCanvasGroup = GetComponent<CanvasGroup>();
            if (m_CachedCanvasGroup == null)
            {
                Log.Error("CanvasGroup is invalid.");
                return;
            }
        }

        void PlayAnim()
        {
            text.text = "<sprite=2>";

            var seq = DOTween.Sequence();
            seq.SetDelay(0.2f);
            // After a 0.2 s delay, the text moves over 1 s to GameData.DiamondsPos in world space.
            // It then holds for 0.5 s before completion is flagged.
            seq.Append(text.transform.DOMove(GameEntry.GameData.DiamondsPos, 1f));
            seq.AppendInterval(0.5f);
            seq.OnComplete(() => { animCompleted = true; });
        }
    }
}
