// Stand-in for the Unity engine's player loop (Unity engine): EngineLoop.Tick/Reset (stand-in API) runs one frame -
// Time, queued messages, Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame, Destroy.
// Also Time, the coroutine yield instructions and the lifecycle message calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<Object> s_Destroys = new List<Object>();
        private static readonly Queue<Action> s_Posted = new Queue<Action>();
        internal static int s_Phase;
        internal static bool BuildingAsset;

        /// <summary>Runs one frame of deltaSeconds.</summary>
        public static void Tick(float deltaSeconds)
        {
            Time.Advance(deltaSeconds);
            Input.BeginFrame();
            while (s_Posted.Count > 0)
            {
                Safe(s_Posted.Dequeue());
            }
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.m_Started && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    object r = Call(mb, "Start");
                    if (r is IEnumerator)
                    {
                        mb.StartCoroutine((IEnumerator)r);
                    }
                }
            }
            all = Behaviours();
            // FixedUpdate runs exactly once per Tick here, however large or small deltaSeconds is,
            // and Time.deltaTime keeps the frame's delta while it runs. Unity instead runs
            // FixedUpdate zero or more times per frame on a fixedDeltaTime step, and reports
            // fixedDeltaTime as deltaTime inside it.
            RunMessage(all, "FixedUpdate");
            RunMessage(all, "Update");
            s_Phase++;
            RunCoroutines(false);
            RunMessage(Behaviours(), "LateUpdate");
            s_Phase++;
            RunCoroutines(true);
            // Objects given to Destroy are torn down only here, after LateUpdate and after
            // WaitForEndOfFrame coroutines have resumed. Unity destroys them after the current
            // Update loop and before rendering, so ahead of end-of-frame coroutines.
            RunDestroys();
            Input.EndFrame();
        }

        /// <summary>Destroys every scene object and resets Time, Input, queued messages and the scene registry.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (Object.IsAlive(go) && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_Objects.Clear();
            s_Destroys.Clear();
            s_Posted.Clear();
            Time.ResetTime();
            Input.ResetInput();
            SceneManager.ResetScenes();
            Debug.Lines.Clear();
        }

        internal static void Post(Action action)
        {
            s_Posted.Enqueue(action);
        }

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (Object.IsAlive(go))
                {
                    yield return go;
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!Object.IsAlive(go) || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour)
                    {
                        list.Add((MonoBehaviour)c);
                    }
                }
            }
            return list;
        }

        private static void RunMessage(List<MonoBehaviour> all, string message)
        {
            foreach (MonoBehaviour mb in all)
            {
                if (mb.m_Started && mb.isActiveAndEnabled)
                {
                    Call(mb, message);
                }
            }
        }

        internal static object Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = Messages.Find(mb.GetType(), message, null);
            if (m == null || m.GetParameters().Length != 0)
            {
                return null;
            }
            try
            {
                return m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        private static void Safe(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // ---- lifecycle ----

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && c.gameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_EnableCalled && Object.IsAlive(mb) && mb.gameObject.activeInHierarchy)
            {
                mb.m_EnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Activate(GameObject root)
        {
            foreach (Transform t in root.transform.SelfAndDescendants())
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in t.gameObject.m_Components.ToArray())
                {
                    if (c is MonoBehaviour && Object.IsAlive(c) && t.gameObject.activeInHierarchy)
                    {
                        Wake((MonoBehaviour)c);
                    }
                }
            }
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (Transform t in root.transform.SelfAndDescendants())
            {
                foreach (Component c in t.gameObject.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null)
                    {
                        continue;
                    }
                    mb.StopAllCoroutines();
                    Disable(mb);
                }
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            s_Destroys.Add(obj);
        }

        private static void RunDestroys()
        {
            Object[] due = s_Destroys.ToArray();
            s_Destroys.Clear();
            foreach (Object obj in due)
            {
                if (Object.IsAlive(obj))
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<Transform> all = new List<Transform>(go.transform.SelfAndDescendants());
                foreach (Transform t in all)
                {
                    foreach (Component c in t.gameObject.m_Components.ToArray())
                    {
                        DestroyComponent(c);
                    }
                }
                foreach (Transform t in all)
                {
                    t.gameObject.m_Destroyed = true;
                    foreach (Component c in t.gameObject.m_Components)
                    {
                        c.m_Destroyed = true;
                    }
                    s_Objects.Remove(t.gameObject);
                }
                if (go.transform.m_Parent != null)
                {
                    go.transform.m_Parent.m_Children.Remove(go.transform);
                }
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                    return;
                }
                DestroyComponent(comp);
                comp.m_Destroyed = true;
                comp.gameObject.m_Components.Remove(comp);
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.m_Destroyed)
            {
                return;
            }
            mb.StopAllCoroutines();
            Disable(mb);
            if (mb.m_Awoken)
            {
                mb.m_Awoken = false;
                Call(mb, "OnDestroy");
            }
        }

        // ---- coroutines ----

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                foreach (Coroutine co in mb.m_Coroutines.ToArray())
                {
                    if (!co.m_Done && co.Ready(endOfFrame))
                    {
                        co.Step();
                    }
                }
            }
        }
    }

    public static partial class Time
    {
        private static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// This is fixed at 0.02 and read-only in this stub, and nothing here uses it to pace
        /// FixedUpdate. In Unity, fixedDeltaTime can be set and sets the fixed step.
        /// </summary>
        public static float fixedDeltaTime { get; } = 0.02f;

        public static float realtimeSinceStartup
        {
            get { return (float)s_Clock.Elapsed.TotalSeconds; }
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt;
            time += deltaTime;
            frameCount++;
        }

        internal static void ResetTime()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }

    public partial class YieldInstruction
    {
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Resumes on the next frame (one fixed step per frame).
    public sealed partial class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        private object m_Wait;
        private int m_YieldFrame;
        private int m_YieldPhase;
        private float m_WaitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            object w = m_Wait;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame && m_YieldPhase < EngineLoop.s_Phase;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.time >= m_WaitUntil && m_YieldFrame < Time.frameCount;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).m_Done;
            }
            // Any other yielded value resumes on the first coroutine pass of a later Tick. That
            // includes null, WaitForFixedUpdate and AsyncOperation, which Unity would instead hold
            // until the operation reports done.
            return m_YieldFrame < Time.frameCount;
        }

        internal void Step()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    m_Stack.Push((IEnumerator)current);
                    continue;
                }
                m_Wait = current;
                m_YieldFrame = Time.frameCount;
                m_YieldPhase = EngineLoop.s_Phase;
                if (current is WaitForSeconds)
                {
                    m_WaitUntil = Time.time + ((WaitForSeconds)current).m_Seconds;
                }
                return;
            }
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
        }
    }

    public partial class AsyncOperation : YieldInstruction
    {
    }
}
