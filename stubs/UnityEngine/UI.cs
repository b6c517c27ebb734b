// Stand-in for UnityEngine.UI and UnityEngine.Events (Unity UI): Graphic, Image, Text, Selectable, Button, GraphicRaycaster, Slider,
// Canvas, CanvasGroup, RectTransformUtility, UnityEvent. They hold UI values; Button.Click() is a stand-in helper.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [NeedsRectTransform]
    public abstract partial class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public partial class MaskableGraphic : Graphic
    {
    }

    public partial class Image : MaskableGraphic
    {
        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // Stand-in: the RectTransform takes the sprite's pixel size.
        public void SetNativeSize()
        {
            if (sprite != null)
            {
                ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }

    public partial class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = string.Empty;
    }

    [NeedsRectTransform]
    public partial class Selectable : MonoBehaviour
    {
        /// <summary>
        /// Always true and read-only here; in Unity interactable has a setter and can be turned
        /// off.
        /// </summary>
        public bool interactable { get; } = true;
    }

    public partial class Button : Selectable, IPointerClickHandler
    {
        public partial class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // eventData is ignored, so any pointer button clicks; Unity's Button reacts only to
            // the left button.
            Click();
        }

        /// <summary>Stand-in helper: invokes onClick when the button is interactable and active.</summary>
        public void Click()
        {
            if (interactable && isActiveAndEnabled)
            {
                onClick.Invoke();
            }
        }
    }

    public partial class GraphicRaycaster : MonoBehaviour
    {
    }

    public partial class Slider : Selectable
    {
        private float m_Value;

        public float value
        {
            get { return m_Value; }
            // Clamped to a fixed 0 to 1; Unity clamps to the slider's minValue and maxValue and
            // can round to whole numbers.
            set { m_Value = Mathf.Clamp(value, 0f, 1f); }
        }
    }
}

namespace UnityEngine
{
    [NeedsRectTransform]
    public sealed partial class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }

        public int sortingOrder { get; set; }
    }

    public sealed partial class CanvasGroup : Behaviour
    {
        private float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }
    }

    public sealed partial class RectTransformUtility
    {
        // Stand-in: screen points are taken as world points on the UI plane (as an overlay canvas does).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            localPoint = new Vector2(p.x, p.y);
            return true;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public partial class UnityEvent
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction a in m_Listeners.ToArray())
            {
                a();
            }
        }
    }

    public partial class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_Listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in m_Listeners.ToArray())
            {
                a(arg0);
            }
        }
    }
}
