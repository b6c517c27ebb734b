// Stand-in for UnityEngine.EventSystems (Unity UI): handler interfaces, BaseEventData/PointerEventData, RaycastResult,
// ExecuteEvents (delivers an event to the handlers on a GameObject) and EventSystem (no raycasting: nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public partial interface IEventSystemHandler
    {
    }

    public partial interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public partial interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public partial interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public partial interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData eventData);
    }

    public partial class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public partial class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }

        /// <summary>
        /// This has no setter here, so it always holds the default RaycastResult, whose gameObject
        /// is null. In Unity the input module fills it with the object hit under the pointer.
        /// </summary>
        public RaycastResult pointerCurrentRaycast { get; }
    }

    public partial struct RaycastResult
    {
        public GameObject gameObject { get; }
    }

    public static partial class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler
        {
            get { return (h, e) => h.OnPointerClick((PointerEventData)e); }
        }

        public static EventFunction<IPointerDownHandler> pointerDownHandler
        {
            get { return (h, e) => h.OnPointerDown((PointerEventData)e); }
        }

        public static EventFunction<IPointerUpHandler> pointerUpHandler
        {
            get { return (h, e) => h.OnPointerUp((PointerEventData)e); }
        }

        public static EventFunction<ISubmitHandler> submitHandler
        {
            get { return (h, e) => h.OnSubmit(e); }
        }

        /// <summary>Calls functor on every active and enabled component of target that implements T.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy)
            {
                return false;
            }
            bool handled = false;
            foreach (Component c in target.GetComponents<Component>())
            {
                Behaviour b = c as Behaviour;
                if (!(c is T) || (b != null && !b.isActiveAndEnabled))
                {
                    continue;
                }
                handled = true;
                try
                {
                    functor((T)(object)c, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handled;
        }
    }

    public partial class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> s_Systems = new List<EventSystem>();

        public static EventSystem current
        {
            get
            {
                s_Systems.RemoveAll(s => !s);
                // This returns the most recently enabled EventSystem that is still alive. Unity's
                // EventSystem.current returns the first one in its list instead, and can also be
                // set.
                return s_Systems.Count > 0 ? s_Systems[s_Systems.Count - 1] : null;
            }
        }

        private void OnEnable()
        {
            s_Systems.Add(this);
        }

        private void OnDisable()
        {
            s_Systems.Remove(this);
        }

        // Stand-in: nothing is drawn, so no object is ever under the pointer.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }
    }
}
