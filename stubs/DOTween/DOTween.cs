// Stand-in for DOTween (DG.Tweening), written from the scripts' calls: value tweens with easing,
// delays and callbacks, advanced each frame by a hidden updater on the player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, OutQuad, InBack, OutBack, OutExpo }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal bool independent, started, killed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onUpdate, onComplete;
        internal abstract void Begin();
        internal abstract void Apply(float t);

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) { if (!started) Begin(); Apply(1); onComplete?.Invoke(); }
            killed = true;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                default: return -t * (t - 2);
            }
        }

        /// <summary>Advances by one frame; false once finished or killed.</summary>
        internal bool Advance(float dt)
        {
            if (killed) return false;
            if (target is UnityEngine.Object o && o == null) { killed = true; return false; }
            if (delay > 0) { delay -= dt; if (delay > 0) return true; dt = -delay; delay = 0; }
            if (!started) { started = true; Begin(); }
            elapsed += dt;
            bool end = elapsed >= duration;
            Apply(end ? 1f : Evaluate(ease, elapsed / duration));
            onUpdate?.Invoke();
            if (end && !killed) { killed = true; onComplete?.Invoke(); }
            return !killed;
        }
    }

    public class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;
        internal Tweener(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.begin = begin; this.apply = apply;
            TweenRunner.Add(this);
        }
        internal override void Begin() { begin(); }
        internal override void Apply(float t) { apply(t); }
    }

    /// <summary>The hidden updater made on first use.</summary>
    internal class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
                DontDestroyOnLoad(runner);
            }
            tweens.Add(t);
        }

        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (var t in tweens.ToList())
                if (!t.killed && ReferenceEquals(t.target, target)) { t.Kill(complete); n++; }
            return n;
        }

        void Update()
        {
            foreach (var t in tweens.ToList())
                if (!t.Advance(t.independent ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove(t);
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(null, duration, () => from = getter(), t => setter(from + (endValue - from) * t));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return new Tweener(null, duration, () => from = getter(), t => setter((int)Math.Round(from + (endValue - from) * t)));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Vector(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = get(), t => set(from + (end - from) * t));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.alpha, t => target.alpha = from + (endValue - from) * t);
        }

        public static int DOKill(this Component target, bool complete = false) { return TweenRunner.Kill(target, complete); }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        /// <summary>
        /// The snapping argument is ignored in this stub. In DOTween, true rounds the moved values
        /// to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        /// <summary>
        /// Here too snapping is ignored. In DOTween, true rounds the y value to whole numbers.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.localPosition.y, t =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(p.x, from + (endValue - from) * t, p.z);
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, delta = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                from = target.eulerAngles;
                delta = new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z));
            }, t => target.eulerAngles = from + delta * t);
        }
    }
}
