// Stand-in for Lean.Touch.LeanTouch (LeanTouch plug-in): static finger events, raised every frame from UnityEngine.Input's mouse state by a hidden runner made on the first subscription.
using System;
using UnityEngine;

namespace Lean.Touch
{
    public class LeanTouch : MonoBehaviour
    {
        static Action<LeanFinger> s_OnFingerDown, s_OnFingerUpdate, s_OnFingerUp;
        static LeanTouch s_Runner;
        static LeanFinger s_Finger;

        /// <summary>Stand-in only: tells whether a screen point is over the UI (none when unset).</summary>
        public static Func<Vector2, bool> PointerOverGui;

        public static event Action<LeanFinger> OnFingerDown
        {
            add { EnsureRunner(); s_OnFingerDown += value; }
            remove { s_OnFingerDown -= value; }
        }

        public static event Action<LeanFinger> OnFingerUpdate
        {
            add { EnsureRunner(); s_OnFingerUpdate += value; }
            remove { s_OnFingerUpdate -= value; }
        }

        public static event Action<LeanFinger> OnFingerUp
        {
            add { EnsureRunner(); s_OnFingerUp += value; }
            remove { s_OnFingerUp -= value; }
        }

        static void EnsureRunner()
        {
            if (s_Runner == null)
            {
                s_Finger = null;
                var go = new GameObject("[LeanTouch]");
                DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<LeanTouch>();
            }
        }

        /// <summary>Mouse button 0 down raises OnFingerDown, then OnFingerUpdate every frame until and including the release frame, which ends with OnFingerUp.</summary>
        void Update()
        {
            Vector3 mouse = Input.mousePosition;
            Vector2 pos = new Vector2(mouse.x, mouse.y);
            if (Input.GetMouseButtonDown(0))
            {
                s_Finger = new LeanFinger { Index = -1, ScreenPosition = pos, LastScreenPosition = pos };
                s_Finger.StartedOverGui = s_Finger.IsOverGui;
                s_OnFingerDown?.Invoke(s_Finger);
            }
            if (s_Finger == null)
            {
                return;
            }
            s_Finger.LastScreenPosition = s_Finger.ScreenPosition;
            s_Finger.ScreenPosition = pos;
            s_OnFingerUpdate?.Invoke(s_Finger);
            if (Input.GetMouseButtonUp(0) || (!Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0)))
            {
                var finger = s_Finger;
                s_Finger = null;
                s_OnFingerUp?.Invoke(finger);
            }
        }
    }
}
