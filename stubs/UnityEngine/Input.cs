// Stand-in for UnityEngine.Input and KeyCode (Unity engine): the state comes from the stand-in calls
// Input.SimulateKeyDown / SimulateMouseDown / SimulateMouseUp and applies to the next EngineLoop.Tick.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Input
    {
        private static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        private static readonly Queue<KeyValuePair<bool, Vector3>> s_PendingMouse = new Queue<KeyValuePair<bool, Vector3>>();
        private static bool s_MouseHeld;
        private static bool s_MouseDown;
        private static bool s_MouseUp;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>Stand-in: GetKeyDown(key) is true during the next Tick only.</summary>
        public static void SimulateKeyDown(KeyCode key)
        {
            s_PendingKeys.Add(key);
        }

        /// <summary>Stand-in: button 0 goes down at screenPos on the next Tick (one press or release per Tick).</summary>
        public static void SimulateMouseDown(Vector3 screenPos)
        {
            s_PendingMouse.Enqueue(new KeyValuePair<bool, Vector3>(true, screenPos));
        }

        /// <summary>Stand-in: button 0 goes up at screenPos on the next Tick after the queued press.</summary>
        public static void SimulateMouseUp(Vector3 screenPos)
        {
            s_PendingMouse.Enqueue(new KeyValuePair<bool, Vector3>(false, screenPos));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_MouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_MouseUp;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_MouseHeld;
        }

        internal static void BeginFrame()
        {
            s_Keys.UnionWith(s_PendingKeys);
            s_PendingKeys.Clear();
            if (s_PendingMouse.Count > 0)
            {
                KeyValuePair<bool, Vector3> e = s_PendingMouse.Dequeue();
                mousePosition = e.Value;
                s_MouseDown = e.Key;
                s_MouseUp = !e.Key;
                s_MouseHeld = e.Key;
            }
        }

        internal static void EndFrame()
        {
            s_Keys.Clear();
            s_MouseDown = false;
            s_MouseUp = false;
        }

        internal static void ResetInput()
        {
            s_PendingKeys.Clear();
            s_Keys.Clear();
            s_PendingMouse.Clear();
            s_MouseHeld = false;
            s_MouseDown = false;
            s_MouseUp = false;
            mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }
}
