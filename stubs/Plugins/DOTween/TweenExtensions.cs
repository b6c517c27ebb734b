// Stand-in for DG.Tweening.TweenSettingsExtensions and ShortcutExtensions (DOTween plug-in): tween settings and the DO... shortcuts the game calls.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>loops -1 repeats forever; each loop restarts from the start value.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        static Tweener To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, float duration)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            return new Tweener(target, duration, () => { from = get(); to = end(from); }, e => set(Lerp(from, to, e)));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, s => endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, s => new Vector3(endValue, s.y, s.z), duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, s => new Vector3(s.x, endValue, s.z), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, s => endValue, duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, s => new Vector3(endValue, s.y, s.z), duration);
        }

        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, s => new Vector3(s.x, s.y, endValue), duration);
        }

        /// <summary>Turns each local euler angle the short way round to endValue.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localEulerAngles, v => target.localEulerAngles = v,
                s => new Vector3(s.x + Mathf.DeltaAngle(s.x, endValue.x), s.y + Mathf.DeltaAngle(s.y, endValue.y), s.z + Mathf.DeltaAngle(s.z, endValue.z)), duration);
        }

        /// <summary>Shakes the scale out by punch and back, vibrato half-swings that die away; elasticity scales the swings past the start.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 from = Vector3.zero;
            int swings = Math.Max(1, vibrato);
            var t = new Tweener(target, duration, () => from = target.localScale, e =>
            {
                float s = MathF.Sin(e * MathF.PI * swings);
                if (s < 0f)
                {
                    s *= Mathf.Clamp01(elasticity);
                }
                target.localScale = from + punch * (s * (swings > 1 ? 1f - e : 1f));
            });
            t.ease = Ease.Linear;
            return t;
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            Vector2 from = Vector2.zero;
            return new Tweener(target, duration, () => from = target.anchoredPosition,
                e => target.anchoredPosition = new Vector2(from.x, from.y + (endValue - from.y) * e));
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 from = Vector2.zero;
            return new Tweener(target, duration, () => from = target.sizeDelta, e => target.sizeDelta = new Vector2(from.x + (endValue.x - from.x) * e, from.y + (endValue.y - from.y) * e));
        }

        /// <summary>Fades the colour's alpha (Image, TextMeshProUGUI and other graphics).</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.color.a, e =>
            {
                Color c = target.color;
                c.a = from + (endValue - from) * e;
                target.color = c;
            });
        }

        /// <summary>Kills every tween whose target is this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// <summary>Restarts every live tween whose target is this component (kept ones too, with SetAutoKill(false)).</summary>
        public static int DORestart(this Component target, bool includeDelay = true)
        {
            return DOTween.Restart(target, includeDelay);
        }
    }
}
