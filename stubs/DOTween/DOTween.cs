// Stands in for DOTween's static DOTween class: DOTween.To, DOTween.Sequence and the update of the live tweens in Engine.Tick.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            Engine.Tick += Update;
            Engine.Resetting += () =>
            {
                foreach (var t in active) t.killed = true;
                active.Clear();
            };
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float s = 0;
            return Add(new TweenerCore<float, float, FloatOptions>(), null, duration,
                () => s = getter(), (e, i) => setter(s * (1 - e - i) + endValue * (e + i)));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return ToVector3(null, getter, setter, endValue, duration);
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            active.Add(s);
            return s;
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> ToVector3(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 s = default;
            return Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration,
                () => s = getter(), (e, i) => setter(s * (1 - e - i) + endValue * (e + i)));
        }

        internal static T Add<T>(T t, object target, float duration, Action startup, Action<float, int> apply) where T : Tweener
        {
            t.target = target;
            t.duration = duration;
            t.startup = startup;
            t.apply = apply;
            active.Add(t);
            return t;
        }

        // A tween appended to a sequence is updated by the sequence only.
        internal static void Adopt(Sequence s, Tween t)
        {
            active.Remove(t);
            s.Add(t);
        }

        /// <summary>
        /// Matches tweens by their target only, while DOTween's own Kill also matches a tween whose
        /// id is the given object.
        /// </summary>
        internal static int Kill(object target)
        {
            int n = 0;
            foreach (var t in active)
                if (!t.killed && ReferenceEquals(t.target, target))
                {
                    t.killed = true;
                    n++;
                }
            return n;
        }

        static void Update(float scaledDt, float unscaledDt)
        {
            foreach (var t in active.ToArray())
            {
                if (t.killed) continue;
                if (t.TargetGone)
                {
                    t.killed = true;
                    continue;
                }
                if (t.paused) continue;
                try
                {
                    if (t.Step(t.unscaled ? unscaledDt : scaledDt) >= 0) t.killed = true;
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogError("DOTween: a tween threw and was killed: " + e);
                }
            }
            active.RemoveAll(t => t.killed);
        }
    }
}
