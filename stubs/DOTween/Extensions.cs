// Stands in for DOTween's extension methods: tween settings, tween control and the DO* shortcuts on Transform, CanvasGroup and Graphic.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && !s.killed && t != null) DOTween.Adopt(s, t);
            return s;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        /// <summary>
        /// This stub applies the loops whenever it is called, while DOTween ignores SetLoops once
        /// the tween has started.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null) t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null) t.loopType = loopType;
            return t.SetLoops(loops);
        }

        /// <summary>
        /// This stub also applies the delay after the tween has started, which DOTween does not do
        /// for SetDelay.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null) t.delay = delay;
            return t;
        }

        // isIndependentUpdate: run on unscaled time (ignores Time.timeScale).
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }

    // As in DOTween, controlling a null or killed tween does nothing.
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null) t.paused = false;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null) t.paused = true;
            return t;
        }

        public static void Kill(this Tween t)
        {
            if (t != null) t.killed = true;
        }
    }

    public static class ShortcutExtensions
    {
        // Kills the running tweens whose target is this object (not those inside sequences).
        public static int DOKill(this Component target) => DOTween.Kill(target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.ToVector3(target, () => target.localPosition, x => target.localPosition = x, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float s = 0;
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration, () => s = target.localPosition.x, (e, i) =>
            {
                Vector3 p = target.localPosition;
                p.x = s * (1 - e - i) + endValue * (e + i);
                target.localPosition = p;
            });
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float s = 0;
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration, () => s = target.localPosition.y, (e, i) =>
            {
                Vector3 p = target.localPosition;
                p.y = s * (1 - e - i) + endValue * (e + i);
                target.localPosition = p;
            });
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.ToVector3(target, () => target.localScale, x => target.localScale = x, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Plain decaying oscillation along punch; ends at the start scale.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10)
        {
            Vector3 s = default;
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration, () => s = target.localScale,
                (e, i) => target.localScale = s + punch * Wave(e, vibrato));
        }

        // Plain decaying oscillation of the local euler angles (randomness is not used); ends at the start rotation.
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
        {
            Vector3 s = default;
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration, () => s = target.localEulerAngles,
                (e, i) => target.localEulerAngles = s + strength * Wave(e, vibrato));
        }

        // Moves at constant speed along straight lines from the start position through the points.
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            // The pathType argument is never read, so a CatmullRom path, which DOTween curves
            // through the points, also runs on straight segments here.
            var pts = new Vector3[path.Length + 1];
            var len = new float[path.Length + 1];
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration, () =>
            {
                pts[0] = target.localPosition;
                Array.Copy(path, 0, pts, 1, path.Length);
                for (int k = 1; k < pts.Length; k++)
                {
                    Vector3 d = pts[k] - pts[k - 1];
                    len[k] = len[k - 1] + MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
                }
            }, (e, i) =>
            {
                float at = e * len[len.Length - 1];
                int k = 1;
                while (k < pts.Length - 1 && at > len[k]) k++;
                float seg = len[k] - len[k - 1];
                float f = seg > 0 ? Math.Clamp((at - len[k - 1]) / seg, 0, 1) : 1;
                target.localPosition = pts[k - 1] * (1 - f) + pts[k] * f;
            });
        }

        // Adds its change to the current value, so it blends with other tweens on the same transform.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 done = default;
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration, () => done = default, (e, i) =>
            {
                Vector3 v = byValue * (e + i);
                target.localPosition += v - done;
                done = v;
            });
        }

        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 done = default;
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration, () => done = default, (e, i) =>
            {
                Vector3 v = byValue * (e + i);
                target.localEulerAngles += v - done;
                done = v;
            });
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float s = 0;
            return DOTween.Add(new TweenerCore<float, float, FloatOptions>(), target, duration, () => s = target.alpha,
                (e, i) => target.alpha = s * (1 - e - i) + endValue * (e + i));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float s = 0;
            return DOTween.Add(new TweenerCore<float, float, FloatOptions>(), target, duration, () => s = target.color.a, (e, i) =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, s * (1 - e - i) + endValue * (e + i));
            });
        }

        // 0 at e = 0 and e = 1, vibrato half-waves of decaying size in between.
        static float Wave(float e, int vibrato) => MathF.Sin(e * MathF.PI * vibrato) * (1 - e);
    }
}
