// Stand-in for DOTween (not its code): tweens and sequences that interpolate over time, advanced each
// frame by a hidden MonoBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear, InOutBack }

    public delegate void TweenCallback();
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);

    public class Tween
    {
        internal float duration, elapsed;
        internal Ease ease;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal Transform target;
        bool begun;

        internal virtual float Step(float dt)
        {
            if (!begun)
            {
                begun = true;
                begin?.Invoke();
            }
            elapsed += dt;
            apply?.Invoke(Evaluate(duration <= 0 ? 1 : Math.Min(1, elapsed / duration)));
            if (elapsed < duration) return -1;
            onComplete?.Invoke();
            return elapsed - duration;
        }

        float Evaluate(float p)
        {
            const float s = 1.70158f * 1.525f;
            switch (ease)
            {
                case Ease.Linear:
                    return p;
                case Ease.InOutBack:
                    p *= 2;
                    if (p < 1) return p * p * ((s + 1) * p - s) / 2;
                    p -= 2;
                    return (p * p * ((s + 1) * p + s) + 2) / 2;
                default:
                    return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();

        public Sequence Append(Tween t)
        {
            DOTween.active.Remove(t);
            items.Add(t);
            return this;
        }

        public Sequence AppendInterval(float interval) => Append(new Tween { duration = interval });
        public Sequence AppendCallback(TweenCallback callback) => Append(new Tween { onComplete = callback });

        /// <summary>
        /// A Sequence in this stub ignores SetEase, since this Step never calls Evaluate, while
        /// DOTween eases the whole sequence timeline.
        /// </summary>
        internal override float Step(float dt)
        {
            while (items.Count > 0)
            {
                dt = items[0].Step(dt);
                if (dt < 0) return -1;
                items.RemoveAt(0);
            }
            onComplete?.Invoke();
            return dt;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static Runner runner;

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in active.ToArray())
                {
                    if (!(t.target is null) && t.target == null || t.Step(Time.deltaTime) >= 0) active.Remove(t);
                }
            }

            void OnDestroy() => active.Clear();
        }

        internal static T Play<T>(T t) where T : Tween
        {
            if (runner == null) runner = new GameObject("DOTween").AddComponent<Runner>();
            active.Add(t);
            return t;
        }

        public static Sequence Sequence() => Play(new Sequence());

        public static Tween To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return Play(new Tween
            {
                duration = duration,
                begin = () => from = getter(),
                apply = p => setter((int)Math.Round(from + (endValue - from) * p)),
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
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
        public static Tween DOScale(this Transform target, float endValue, float duration) => target.DOScale(Vector3.one * endValue, duration);

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var from = Vector3.zero;
            return DOTween.Play(new Tween
            {
                target = target,
                duration = duration,
                begin = () => from = target.localScale,
                apply = p => target.localScale = from + (endValue - from) * p,
            });
        }

        /// <summary>
        /// This stub ignores randomness and shakes only the local z angle along a sine that fades
        /// linearly to zero, unlike DOTween, whose DOShakeRotation shakes in random directions on
        /// all three axes.
        /// </summary>
        public static Tween DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            var from = Vector3.zero;
            return DOTween.Play(new Tween
            {
                target = target,
                duration = duration,
                ease = Ease.Linear,
                begin = () => from = target.localEulerAngles,
                apply = p => target.localEulerAngles = from + new Vector3(0, 0, strength * (1 - p) * (float)Math.Sin(p * vibrato * 2 * Math.PI)),
            });
        }
    }
}
