// Stand-in for the DOTween tweening library (DG.Tweening), written for this project: the members
// the game's scripts call. Tweens run over the engine's frames on scaled time (unscaled after
// SetUpdate(true)), move the value linearly to the end value over the duration (a punch returns
// to its start), then call OnComplete once. A tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear exists here, and every tween moves linearly. DOTween has many easing curves and
    /// uses OutQuad when no ease is set.
    /// </summary>
    public enum Ease
    {
        Linear
    }

    public class Tween
    {
        internal Transform target;
        internal Func<Vector3> read;
        internal Action<Vector3, float> apply;
        internal Vector3 start;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal bool started;
        internal bool ignoreTimeScale;
        internal TweenCallback onComplete;
        private static readonly List<Tween> running = new List<Tween>();

        static Tween()
        {
            Engine.Updated += Step;
            Engine.Resetting += running.Clear;
        }

        internal static T Run<T>(T tween) where T : Tween
        {
            running.Add(tween);
            return tween;
        }

        private static void Step()
        {
            foreach (Tween tween in running.ToArray())
            {
                if (tween.target == null)
                {
                    running.Remove(tween);
                    continue;
                }
                float dt = tween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                if (tween.delay > 0)
                {
                    tween.delay -= dt;
                    continue;
                }
                if (!tween.started)
                {
                    tween.started = true;
                    tween.start = tween.read();
                }
                tween.elapsed += dt;
                float t = tween.duration <= 0 ? 1f : Mathf.Clamp01(tween.elapsed / tween.duration);
                tween.apply(tween.start, t);
                if (t >= 1f)
                {
                    running.Remove(tween);
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.ignoreTimeScale = isIndependentUpdate;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>Kept for the caller; every tween here moves linearly.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener To(Transform target, float duration, Func<Vector3> read, Action<Vector3, float> apply)
        {
            return Tween.Run(new Tweener { target = target, duration = duration, read = read, apply = apply });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localScale, (s, t) => target.localScale = Vector3.Lerp(s, Vector3.one * endValue, t));
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localScale, (s, t) => target.localScale = new Vector3(Mathf.Lerp(s.x, endValue, t), target.localScale.y, target.localScale.z));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localScale, (s, t) => target.localScale = new Vector3(target.localScale.x, Mathf.Lerp(s.y, endValue, t), target.localScale.z));
        }

        /// <summary>
        /// snapping is ignored here. In DOTween, snapping true rounds the moved values to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.position, (s, t) => target.position = Vector3.Lerp(s, endValue, t));
        }

        /// <summary>Shakes the scale by punch, dying out, and ends back at the start scale.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            // elasticity is ignored here, unlike DOTween, which uses it to set how far the punch
            // swings back past the start scale.
            return To(target, duration, () => target.localScale, (s, t) => target.localScale = s + punch * (Mathf.Sin(t * Mathf.PI * vibrato) * (1f - t)));
        }
    }
}
