// Stands in for DOTween (DG.Tweening): a small tween engine run from one hidden MonoBehaviour's Update.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only five eases exist in this stub; DOTween's Ease enum has many more.
    /// </summary>
    public enum Ease { Linear, OutQuad, InBack, OutBack, OutBounce }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal double elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onKill;
        internal bool active = true;

        internal Tween() { }

        // Kill: OnKill only; Kill(true) sets the end value and calls OnComplete first.
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && target != null) Apply(loops < 0 ? 0 : loops - 1, 1f);
            TweenManager.Remove(this);
            try { if (complete) onComplete?.Invoke(); }
            finally { onKill?.Invoke(); }
        }

        // Advances by dt; returns true once every loop has run.
        internal bool Advance(float dt)
        {
            elapsed += dt;
            if (loops > 0 && elapsed >= duration * (double)loops - 1e-4) return true;
            if (duration <= 0f) { Apply(0, 1f); return false; }
            int k = (int)(elapsed / duration);
            Apply(k, (float)(elapsed / duration - k));
            return false;
        }

        internal void Apply(int loop, float f)
        {
            float e;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) e = Easing.Evaluate(ease, 1f - f);
            else e = Easing.Evaluate(ease, f);
            Set(e);
        }

        internal abstract void Set(float t);
    }

    public class Tweener : Tween
    {
        internal Tweener() { }
        internal override void Set(float t) { }
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        readonly T start, end;
        readonly Func<T, T, float, T> lerp;
        readonly Action<T> setter;

        internal ValueTweener(T start, T end, Func<T, T, float, T> lerp, Action<T> setter)
        {
            this.start = start; this.end = end; this.lerp = lerp; this.setter = setter;
        }

        internal override void Set(float t) { setter(lerp(start, end, t)); }
    }

    internal static class Easing
    {
        const float BackS = 1.70158f;

        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return InBack(t);
                case Ease.OutBack: return 1f - InBack(1f - t);
                case Ease.OutBounce: return BounceOut(t);
                default: return 1f - (1f - t) * (1f - t);
            }
        }

        static float InBack(float t) { return t * t * ((BackS + 1f) * t - BackS); }

        static float BounceOut(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }

    // The hidden object whose Update drives every tween.
    internal sealed class TweenRunner : MonoBehaviour
    {
        void Update() { TweenManager.Step(Time.deltaTime); }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            tween.active = false;
            tweens.Remove(tween);
        }

        internal static void Step(float dt)
        {
            ForEach(tweens.ToArray(), t =>
            {
                if (!t.active) return;
                if (t.target == null) { Remove(t); return; }
                if (t.Advance(dt)) t.Kill(true);
            });
        }

        internal static int KillTarget(UnityEngine.Object target, bool complete)
        {
            if (target == null) return 0;
            List<Tween> mine = tweens.FindAll(t => t.active && ReferenceEquals(t.target, target));
            ForEach(mine, t => t.Kill(complete));
            return mine.Count;
        }

        // Runs every action even if some throw (callbacks may throw), then rethrows.
        static void ForEach(IEnumerable<Tween> list, Action<Tween> act)
        {
            List<Exception> errors = null;
            foreach (Tween t in list)
            {
                try { act(t); }
                catch (Exception e) { (errors ??= new List<Exception>()).Add(e); }
            }
            if (errors == null) return;
            if (errors.Count == 1) ExceptionDispatchInfo.Capture(errors[0]).Throw();
            throw new AggregateException(errors);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < 0 ? -1 : Math.Max(loops, 1); return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t)); }
        static Color Lerp(Color a, Color b, float t) { return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t)); }

        static Tweener Make<T>(UnityEngine.Object target, float duration, T start, T end, Func<T, T, float, T> lerp, Action<T> set)
        {
            return TweenManager.Add(new ValueTweener<T>(start, end, lerp, set) { target = target, duration = duration });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, target.position, endValue, Lerp, v => target.position = v);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, target.position.x, endValue, Lerp, v => { Vector3 p = target.position; p.x = v; target.position = p; });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, target.position.y, endValue, Lerp, v => { Vector3 p = target.position; p.y = v; target.position = p; });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, target.localScale, endValue, Lerp, v => target.localScale = v);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, target.localScale.z, endValue, Lerp, v => { Vector3 s = target.localScale; s.z = v; target.localScale = s; });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // Lerps the Euler angles per axis and takes no RotateMode, so from 350 to 10 on one
            // axis it sweeps back through 180, unlike DOTween's default Fast mode, which takes the
            // short turn.
            return Make(target, duration, target.rotation.eulerAngles, endValue, Lerp, v => target.rotation = Quaternion.Euler(v));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Make(target, duration, target.color.a, endValue, Lerp, v => { Color c = target.color; c.a = v; target.color = c; });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Make(target, duration, target.color, endValue, Lerp, v => target.color = v);
        }

        // Types the text in: it grows from "" to the whole string.
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            string s = endValue ?? "";
            return Make(target, duration, 0f, 1f, Lerp, v =>
                target.text = s.Substring(0, Math.Clamp((int)Math.Round(v * s.Length), 0, s.Length)));
        }

        // Kills the tweens of this target (completing them first if asked); returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.KillTarget(target, complete);
        }
    }
}
