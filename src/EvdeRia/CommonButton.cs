/*
 * Turns pointer events into a click callback: pointer down dims the object's CanvasGroup, pointer
 * up restores full alpha, and a click invokes the listeners added through OnClick.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace EvdeRia
{
    /// <summary>
    /// 通用按钮：指针点下时（Fade 打开且物体上有 CanvasGroup）变淡，抬起时复原，点击时触发 OnClick。
    /// 点击走引擎的事件系统：ExecuteEvents.Execute(gameObject, eventData, ExecuteEvents.pointerClickHandler)。
    /// </summary>
    public class CommonButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        private const float OnPressAlpha = 0.6f;

        [SerializeField]
        private UnityEvent m_OnClick = new UnityEvent();

        /// <summary>
        /// 点下时是否变淡。
        /// </summary>
        public bool Fade = true;

        private CanvasGroup m_CanvasGroup = null;

        public UnityEvent OnClick
        {
            get
            {
                return m_OnClick;
            }
        }

        private void Awake()
        {
            // Looked up once, in Awake: a CanvasGroup added later is not seen, and with none the
            // fade is skipped.
            m_CanvasGroup = GetComponent<CanvasGroup>();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (Fade && m_CanvasGroup != null)
            {
                m_CanvasGroup.alpha = OnPressAlpha;
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (Fade && m_CanvasGroup != null)
            {
                m_CanvasGroup.alpha = 1f;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Runs the listeners whatever Fade is, and whether or not the down and up calls came
            // first.
            m_OnClick.Invoke();
        }
    }
}
