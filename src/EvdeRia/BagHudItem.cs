/*
 * Shows a floating count label that follows a scene object's screen position until a short tween
 * finishes. Init stores the target transform and parent rect. It then either hides a negative
 * count when config turns it off, or places the label and starts the tween. The owning HUD
 * component calls Refresh each frame. Refresh returns false once the tween's completion callback
 * sets animCompleted, or when there is no main camera, and that false return tells the owner to
 * call Reset and pool the item.
 */
using DG.Tweening;
using GameFramework;
using GameFramework.ObjectPool;
using UnityEngine;
using UnityEngine.UIElements;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class BagHudItem : MonoBehaviour
    {
        Canvas m_ParentCanvas;
        RectTransform m_CachedTransform;
        RectTransform m_ParentTransform;
        CanvasGroup m_CachedCanvasGroup;
        Transform m_worldTransform;
        Camera uiCamera;
        int count = 0;
        private bool animCompleted = false;
        private TMPro.TextMeshProUGUI text;

        public void Init(RectTransform rectTransform,Transform worldTransform, int count)
        {
            m_worldTransform = worldTransform;
            m_ParentTransform = rectTransform;
            this.count = count;
            
            gameObject.SetActive(true);
            text.gameObject.SetActive(true);

            // A negative count with "HUD.SubVisiable" off is hidden and marked complete at once.
            // The owner's next Refresh call then returns false and recycles the item without any
            // tween.
            if (count < 0 && !GameEntry.Config.GetBool("HUD.SubVisiable"))
            {
                text.gameObject.SetActive(false);
                animCompleted = true;
                return;
            }

            Refresh();
            PlayAnim();
        }

        public bool Refresh()
        {
            if(animCompleted)
                return false;
            var p = m_worldTransform.position;
            
            if (!GameEntry.Scene.MainCamera)
            {
                return false;
            }

            Vector2 lp;
            Vector3 sp = GameEntry.Scene.MainCamera.WorldToScreenPoint(p);
                
                

            // The world point is projected to screen space by the scene camera, then into the
            // parent rect's local space through the UI camera. If that conversion fails, the label
            // keeps its previous position but still counts as live.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_ParentTransform, sp, uiCamera, out lp))
            {

                    m_CachedTransform.localPosition = lp;
            }
            else
            {
                return true;
            }

            return true;
        }

        public void Reset()
        {
            // PlayAnim moves the text 200 units up or down, so its local Y goes back to 0 before
            // the item is pooled and reused.
            text.transform.SetLocalPositionY(0);
            animCompleted = false;
            gameObject.SetActive(false);
        }

        void Awake()
        {
            m_CachedTransform = GetComponent<RectTransform>();
            text = transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>();
            // Expects an object tagged "UICamera" to exist; this lookup runs before the component
            // checks below.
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
            var add = "";
            if (count >= 0)
            {
                add = "+";
            }
            
            var color = Color.green;
            if(count<0)
            {
                color = Color.red;
            }
        
            var spriteIndex = 0;
            if (count >= 0)
            {
                spriteIndex = 0;
            }
            else
            {
                spriteIndex = 1;
            }
            
            // Count 3 yields "+3<sprite=0>" in green, and -2 yields "-2<sprite=1>" in red, with
            // the minus coming from the number itself. Assigning an opaque color also restores
            // full alpha after an earlier fade.
            text.text = $"{add}{count}<sprite={spriteIndex}>";
            text.color = color;

            var seq = DOTween.Sequence();
            seq.Append(text.transform.DOScale(Vector3.one * 1.5f, 0.1f).SetEase(Ease.InOutBack));
            seq.AppendInterval(0.5f);
            // The run is a 0.1 s pop to 1.5x scale, a 0.5 s hold, then 0.5 s of moving, fading to
            // zero and shrinking back together, 1.1 s in all. A count of 0 shows "+0" but moves
            // down, since only counts above zero move up.
            seq.Append(text.transform.DOLocalMoveY(count>0? 200:-200, 0.5f));
            seq.Join(text.DOFade(0, 0.5f));
            seq.Join(text.transform.DOScale(Vector3.one, 0.5f));
            seq.OnComplete(() => { animCompleted = true; });
        }
    }
}
