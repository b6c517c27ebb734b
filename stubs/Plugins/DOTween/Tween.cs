// Stand-in for DG.Tweening.Tween / Tweener / Sequence (DOTween plug-in): tweens timed by DOTween's runner, with delay, loops, easing, callbacks and kill.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three ease types are defined here, while DOTween has many more (sine, cubic, elastic,
    /// bounce and others in In, Out and InOut forms), so a new ease needs adding both here and in
    /// Evaluate.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InOutBack
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal bool autoKill = true;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true;
        internal bool complete;
        internal int createdFrame;

        float m_DelayElapsed;
        float m_Position;
        int m_LastLoop;

        internal Tween()
        {
            createdFrame = Time.frameCount;
            DOTween.Add(this);
        }

        /// <summary>Length of all loops (one loop when it loops forever).</summary>
        internal float FullDuration { get { return loops < 0 ? duration : duration * loops; } }

        internal abstract bool IsTarget(object target);
        internal abstract bool TargetGone { get; }
        protected abstract void Render(float loopTime);
        protected virtual void OnLoopStart() { }

        /// <summary>Kills the tween; with complete it is first sent to its end and its onComplete runs.</summary>
        public void Kill(bool complete = false)
        {
            if (!active)
            {
                return;
            }
            if (complete && !this.complete)
            {
                Goto(loops < 0 ? duration : FullDuration);
                this.complete = true;
                onComplete?.Invoke();
            }
            active = false;
            DOTween.Remove(this);
        }

        internal void Step(float dt)
        {
            if (!active || complete)
            {
                return;
            }
            if (m_DelayElapsed < delay)
            {
                m_DelayElapsed += dt;
                if (m_DelayElapsed < delay)
                {
                    return;
                }
                dt = m_DelayElapsed - delay;
            }
            m_Position += dt;
            if (Goto(m_Position))
            {
                complete = true;
                onComplete?.Invoke();
                if (autoKill)
                {
                    Kill();
                }
            }
        }

        /// <summary>Renders the tween at a time counted over all loops; true when the last loop has ended.</summary>
        internal bool Goto(float position)
        {
            if (duration <= 0f)
            {
                Render(0f);
                return true;
            }
            bool end = loops >= 0 && position >= FullDuration;
            int loop = end ? loops - 1 : (int)(position / duration);
            float local = end ? duration : position - loop * duration;
            if (loop - m_LastLoop > 1)
            {
                m_LastLoop = loop - 1;
            }
            while (m_LastLoop < loop)
            {
                Render(duration);
                m_LastLoop++;
                OnLoopStart();
            }
            Render(local);
            return end;
        }

        internal void Restart(bool includeDelay)
        {
            if (!active)
            {
                return;
            }
            m_DelayElapsed = includeDelay ? 0f : delay;
            m_Position = 0f;
            m_LastLoop = 0;
            complete = false;
            OnLoopStart();
            Goto(0f);
        }

        internal void ResetLoops()
        {
            m_Position = 0f;
            m_LastLoop = 0;
            OnLoopStart();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutBack:
                    const float s = 1.70158f * 1.525f;
                    t *= 2f;
                    if (t < 1f)
                    {
                        return 0.5f * (t * t * ((s + 1f) * t - s));
                    }
                    t -= 2f;
                    return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                default:
                    return -t * (t - 2f);
            }
        }
    }

    /// <summary>A tween of one value: the start value is read when it first runs, then set each frame.</summary>
    public class Tweener : Tween
    {
        readonly UnityEngine.Object m_Target;
        readonly Action m_Startup;
        readonly Action<float> m_Apply;
        bool m_Started;

        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            m_Target = target;
            this.duration = duration;
            m_Startup = startup;
            m_Apply = apply;
        }

        internal override bool IsTarget(object target) { return ReferenceEquals(m_Target, target); }

        internal override bool TargetGone { get { return !ReferenceEquals(m_Target, null) && m_Target == null; } }

        protected override void Render(float loopTime)
        {
            if (!m_Started)
            {
                m_Started = true;
                m_Startup?.Invoke();
            }
            m_Apply(duration <= 0f ? 1f : Evaluate(ease, loopTime / duration));
        }
    }

    /// <summary>Tweens and intervals laid on one timeline.</summary>
    public sealed class Sequence : Tween
    {
        class Item
        {
            public Tween tween;
            public float start;
            public bool done;
        }

        readonly List<Item> m_Items = new List<Item>();
        float m_LastStart;

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(m_LastStart, t);
        }

        /// <summary>
        /// This is private here, but DOTween's Sequence has a public Insert(atPosition, tween).
        /// Callers can only place tweens through Append, Join and AppendInterval.
        /// </summary>
        Sequence Insert(float at, Tween t)
        {
            if (t == null || !t.active)
            {
                return this;
            }
            DOTween.Remove(t);
            m_Items.Add(new Item { tween = t, start = at + t.delay });
            m_LastStart = at;
            duration = Math.Max(duration, at + t.delay + t.FullDuration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            m_LastStart = duration;
            duration += interval;
            return this;
        }

        internal override bool IsTarget(object target)
        {
            foreach (var item in m_Items)
            {
                if (item.tween.IsTarget(target))
                {
                    return true;
                }
            }
            return false;
        }

        internal override bool TargetGone
        {
            get
            {
                foreach (var item in m_Items)
                {
                    if (item.tween.TargetGone)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        protected override void OnLoopStart()
        {
            foreach (var item in m_Items)
            {
                item.done = false;
                item.tween.ResetLoops();
            }
        }

        protected override void Render(float loopTime)
        {
            foreach (var item in m_Items)
            {
                if (item.done || loopTime < item.start || !item.tween.active)
                {
                    continue;
                }
                if (item.tween.Goto(loopTime - item.start) || loopTime - item.start >= item.tween.FullDuration)
                {
                    item.done = true;
                    item.tween.onComplete?.Invoke();
                }
            }
        }
    }
}
