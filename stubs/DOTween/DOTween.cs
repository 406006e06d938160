// Replacement for DOTween (DG.Tweening): tweens run on the engine's frames in scaled time, from the
// value at their start to the end value through their ease, then onComplete runs once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public enum Ease { Unset, Linear, InBounce, OutBounce, OutBack, OutCubic, InOutQuad, OutQuad }

    public class Tween
    {
        public TweenCallback onComplete;
        internal Ease ease = Ease.OutQuad;
        internal float duration, elapsed;
        internal Object target;
        internal bool hasTarget, killed;
        internal Func<Action<float>> startup;
        private Action<float> apply;

        /// <summary>Stops the tween where it is, with no callback.</summary>
        public void Kill() => killed = true;

        /// <summary>One frame: the first captures the start value; at the end the value is set to
        /// the end value exactly and onComplete runs.</summary>
        internal void Advance(float deltaTime)
        {
            if (hasTarget && !target)
            {
                killed = true;
                return;
            }
            apply ??= startup();
            elapsed += deltaTime;
            bool done = elapsed >= duration;
            apply(done ? 1 : Evaluate(ease, elapsed / duration));
            if (!done) return;
            killed = true;
            onComplete?.Invoke();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    return 1 + (s + 1) * (t - 1) * (t - 1) * (t - 1) + s * (t - 1) * (t - 1);
                case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        private static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        private static readonly List<Tween> running = new List<Tween>();

        /// <summary>
        /// The setter's delegate target becomes the tween's target here, so if the setter belongs
        /// to a Unity object that is later destroyed, Advance kills the tween. DOTween's To sets no
        /// target, so its tween keeps running.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Start(setter.Target, duration, () =>
            {
                float from = getter();
                return t => setter(from * (1 - t) + endValue * t);
            });

        /// <summary>
        /// The tweens are dropped from the list without being marked killed, and nothing is
        /// returned. DOTween's KillAll kills them, returns how many it killed, and can complete
        /// them first.
        /// </summary>
        public static void KillAll() => running.Clear();

        /// <summary>Runs on the engine's frames; a tween started by another's onComplete begins next frame.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (var tween in running.ToList())
                if (!tween.killed) tween.Advance(deltaTime);
            running.RemoveAll(t => t.killed);
        }

        internal static Tweener Start(object target, float duration, Func<Action<float>> startup)
        {
            var tween = new Tweener { target = target as Object, hasTarget = target is Object, duration = duration, startup = startup };
            running.Add(tween);
            return tween;
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// This stub has no ignoreTimeScale argument, so the delay counts down with the same
        /// deltaTime as every other tween. DOTween's DelayedCall ignores time scale unless told
        /// otherwise.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            var tween = DOTween.Start(callback.Target, delay, () => t => { });
            tween.ease = Ease.Linear;
            tween.onComplete = callback;
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Start(target, duration, () =>
            {
                Vector3 from = target.position;
                return t => target.position = Vector3.LerpUnclamped(from, endValue, t);
            });

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            DOTween.Start(target, duration, () =>
            {
                float from = target.position.x;
                return t => target.position = new Vector3(from * (1 - t) + endValue * t, target.position.y, target.position.z);
            });

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Start(target, duration, () =>
            {
                float from = target.position.y;
                return t => target.position = new Vector3(target.position.x, from * (1 - t) + endValue * t, target.position.z);
            });

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Start(target, duration, () =>
            {
                Quaternion from = target.rotation, to = Quaternion.Euler(endValue);
                return t => target.rotation = Quaternion.LerpUnclamped(from, to, t);
            });

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Start(target, duration, () =>
            {
                Quaternion from = target.localRotation, to = Quaternion.Euler(endValue);
                return t => target.localRotation = Quaternion.LerpUnclamped(from, to, t);
            });

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOTween.Start(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = Vector3.LerpUnclamped(from, Vector3.one * endValue, t);
            });

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            DOTween.Start(target, duration, () =>
            {
                Vector3 from = target.anchoredPosition;
                return t => target.anchoredPosition = Vector3.LerpUnclamped(from, endValue, t);
            });

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.Start(target, duration, () =>
            {
                float from = target.alpha;
                return t => target.alpha = from * (1 - t) + endValue * t;
            });
    }
}
