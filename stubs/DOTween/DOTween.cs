// A small replacement for the DOTween members this project's scripts call (not DOTween's code).
// Tweens play from creation and advance each frame by Time.deltaTime, driven by one hidden object kept across scenes.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these three eases exist here; DOTween's other ease types are missing.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad }

    public abstract class Tween
    {
        public bool active { get; internal set; } = true;
        internal float duration, elapsed;
        internal int loops = 1;
        internal bool paused;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;
        internal readonly List<(float at, TweenCallback callback)> callbacks = new List<(float, TweenCallback)>();
        internal TweenCallback onUpdate, onComplete, onPause, onKill;

        protected Tween() { DOTween.Add(this); }

        public float Duration() => loops < 0 ? float.PositiveInfinity : duration * loops;
        public float Elapsed() => elapsed;

        internal void Update(float dt)
        {
            if (!active || paused) return;
            Goto(elapsed + dt);
            if (!active) return;
            onUpdate?.Invoke();
            if (active && loops >= 0 && elapsed >= Duration()) { onComplete?.Invoke(); Kill(); }
        }

        // moves to a time: callbacks passed on the way fire, the value follows the eased position in its loop
        internal void Goto(float to)
        {
            float from = elapsed;
            bool end = loops >= 0 && to >= Duration();
            elapsed = to = end ? Duration() : to;
            int first = duration > 0 ? (int)(from / duration) : 0, last = duration > 0 ? (int)(to / duration) : 0;
            if (loops >= 0) last = Math.Min(last, loops - 1);
            for (int k = first; k <= last; k++)
                foreach (var (at, callback) in callbacks.ToArray())
                {
                    float t = k * duration + at;
                    if (t >= from && (t < to || end && t <= to)) callback();
                }
            float p = duration <= 0 || end ? 1 : to % duration / duration;
            apply?.Invoke(ease == Ease.Linear ? p : ease == Ease.InQuad ? p * p : p * (2 - p));
        }

        internal void Kill()
        {
            if (!active) return;
            active = false;
            DOTween.tweens.Remove(this);
            onKill?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(float duration, Action<float> apply) { this.duration = duration; this.apply = apply; }
    }

    public class Sequence : Tween
    {
        internal Sequence() { ease = Ease.Linear; }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static GameObject driver;

        internal static void Add(Tween t)
        {
            if (driver == null)
            {
                driver = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(driver);
                driver.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                try { t.Update(dt); }
                catch (Exception e) { Debug.Log(e.Message); t.Kill(); }
            }
        }

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            // The start value is read when the tween is created, here and in every tween of this
            // stub. DOTween reads it when the tween first starts playing, so the two differ only
            // if the target changes in between.
            var start = getter();
            return new Tweener(duration, f => setter(start + (endValue - start) * f));
        }

        public static Tweener To(Func<int> getter, Action<int> setter, int endValue, float duration)
        {
            var start = getter();
            return new Tweener(duration, f => setter((int)Math.Round(start + (endValue - start) * f)));
        }

        public static Sequence Sequence() => new Sequence();

        public static void Clear()
        {
            foreach (var t in tweens) t.active = false;
            tweens.Clear();
        }
    }

    // every call on a null tween does nothing
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { if (t != null) t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onPause = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onKill = action; return t; }

        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.callbacks.Add((s.duration, callback)); return s; }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.paused) { t.paused = true; t.onPause?.Invoke(); }
            return t;
        }

        public static void PlayForward(this Tween t) { if (t != null) t.paused = false; }
        public static void Kill(this Tween t) => t?.Kill();

        public static void Complete(this Tween t)
        {
            if (t == null || !t.active || t.loops < 0) return;
            t.Goto(t.Duration());
            t.onComplete?.Invoke();
            t.Kill();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.position.x;
            return new Tweener(duration, f => { var p = target.position; p.x = start + (endValue - start) * f; target.position = p; });
        }

        public static Tweener DOMoveX(this Rigidbody2D target, float endValue, float duration)
        {
            float start = target.position.x;
            return new Tweener(duration, f => target.position = new Vector2(start + (endValue - start) * f, target.position.y));
        }

        // random offsets that fade out, back to no offset at the end
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength)
        {
            // Takes no vibrato, randomness or fade-out arguments as DOTween's DOShakePosition
            // does. Each frame picks a fresh offset within plus or minus strength, scaled by the
            // time left, in place of DOTween's vibrato-driven path.
            var last = Vector3.zero;
            return new Tweener(duration, f =>
            {
                var o = f >= 1 ? Vector3.zero : new Vector3(strength.x * UnityEngine.Random.Range(-1f, 1f),
                    strength.y * UnityEngine.Random.Range(-1f, 1f), strength.z * UnityEngine.Random.Range(-1f, 1f)) * (1 - f);
                target.position += o - last;
                last = o;
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            float start = target.orthographicSize;
            return new Tweener(duration, f => target.orthographicSize = start + (endValue - start) * f);
        }
    }
}

namespace DG.Tweening.Core
{
    // the hidden object's component that advances every tween once a frame
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }
}
