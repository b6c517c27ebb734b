// Stand-in for DG.Tweening.DOTween (DOTween plug-in): the tween list, advanced every frame by a hidden runner object's Update.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static DOTweenRunner s_Runner;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>Kills every tween (sending each to its end first when complete is true); returns how many.</summary>
        public static int KillAll(bool complete = false)
        {
            var all = s_Tweens.ToArray();
            foreach (var t in all)
            {
                t.Kill(complete);
            }
            return all.Length;
        }

        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (var t in s_Tweens.ToArray())
            {
                if (t.IsTarget(target))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        internal static int Restart(object target, bool includeDelay)
        {
            int count = 0;
            foreach (var t in s_Tweens.ToArray())
            {
                if (t.IsTarget(target))
                {
                    t.Restart(includeDelay);
                    count++;
                }
            }
            return count;
        }

        internal static void Add(Tween t)
        {
            if (s_Runner == null)
            {
                // A destroyed runner means the scene was reset (EngineLoop.Reset): the old tweens go with it.
                s_Tweens.Clear();
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<DOTweenRunner>();
            }
            s_Tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            s_Tweens.Remove(t);
        }

        /// <summary>One frame: tweens made in this frame wait for the next; tweens whose target was destroyed are killed.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (var t in s_Tweens.ToArray())
            {
                if (!t.active || t.createdFrame == Time.frameCount)
                {
                    continue;
                }
                if (t.TargetGone)
                {
                    t.Kill();
                    continue;
                }
                t.Step(deltaTime);
            }
        }
    }

    internal class DOTweenRunner : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
