// Stands in for DOTween's tween types (Tween, Tweener, TweenerCore, Sequence), its enums and its easings.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four of DOTween's Ease values exist here; DOTween defines many more, such as OutBounce
    /// and InOutElastic.
    /// </summary>
    public enum Ease { Linear, InOutSine, OutQuad, InBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    /// <summary>
    /// PathType and RotateMode keep one value each, while DOTween also has CatmullRom and
    /// CubicBezier paths and FastBeyond360, WorldAxisAdd and LocalAxisAdd rotate modes.
    /// </summary>
    public enum PathType { Linear }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, delayElapsed, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal bool unscaled, paused, started, killed;
        internal TweenCallback onStart, onComplete;

        internal virtual bool TargetGone => target is UnityEngine.Object o && o == null;

        // Advances by dt; returns the time left over once the tween has completed, or -1 while it runs.
        internal float Step(float dt)
        {
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return -1;
                dt = delayElapsed - delay;
            }
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
            }
            return Run(dt);
        }

        internal virtual void Startup() { }
        internal abstract float Run(float dt);

        // Back to the beginning (a sequence restarting a loop); the captured start values are kept.
        internal virtual void Rewind()
        {
            delayElapsed = elapsed = 0;
            completedLoops = 0;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0) return 0;
            if (t >= 1) return 1;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return -0.5f * (MathF.Cos(MathF.PI * t) - 1);
                case Ease.InBack: return t * t * (2.70158f * t - 1.70158f);
                default: return -t * (t - 2);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Action startup;           // captures the start value
        internal Action<float, int> apply; // (eased progress 0..1, completed loops to add for Incremental)

        internal override void Startup() => startup?.Invoke();

        internal override float Run(float dt)
        {
            elapsed += dt;
            while (duration <= 0 || elapsed >= duration)
            {
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    Apply(1, completedLoops - 1);
                    onComplete?.Invoke();
                    return Math.Max(0, elapsed - duration);
                }
                if (duration <= 0)
                {
                    Apply(1, completedLoops - 1);
                    return -1;
                }
                elapsed -= duration;
            }
            Apply(elapsed / duration, completedLoops);
            return -1;
        }

        void Apply(float t, int loop)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            apply(Evaluate(ease, t), loopType == LoopType.Incremental ? loop : 0);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();
        int index;

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(Tween t) => tweens.Add(t);

        internal override bool TargetGone => tweens.Exists(t => t.TargetGone);

        internal override float Run(float dt)
        {
            while (true)
            {
                if (index >= tweens.Count)
                {
                    completedLoops++;
                    if (loops >= 0 && completedLoops >= loops)
                    {
                        onComplete?.Invoke();
                        return dt;
                    }
                    foreach (var t in tweens) t.Rewind();
                    index = 0;
                    if (dt <= 0 || tweens.TrueForAll(t => t.delay + t.duration <= 0)) return -1;
                }
                float left = tweens[index].Step(dt);
                if (left < 0) return -1;
                dt = left;
                index++;
            }
        }

        internal override void Rewind()
        {
            base.Rewind();
            index = 0;
            foreach (var t in tweens) t.Rewind();
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Has no public getter, setter, startValue or endValue, unlike DOTween's TweenerCore, and is
    /// driven only through the startup and apply actions it gets from Tweener.
    /// </summary>
    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal TweenerCore() { }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct VectorOptions { }
}
