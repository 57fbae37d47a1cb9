// Stand-in for DOTween (DG.Tweening): tweens that move a value from where it is when they start
// to the end value over their duration, advanced once a frame by the engine's frame loop
// (Engine.FrameHooks) with the scaled frame time, then fire OnComplete and die. Delay, ease,
// loops (Restart/Yoyo; -1 runs forever and never completes), speed-based durations, Kill (with
// or without completing), DOKill by target, IsTweening and an empty Sequence as a timer.
// Like DOTween's safe mode, a tween whose target was destroyed is killed silently.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Unset = 0,
        Linear = 1,
        InSine = 2,
        OutSine = 3,
        InOutSine = 4,
        InQuad = 5,
        OutQuad = 6,
        InOutQuad = 7,
        InCubic = 8,
        OutCubic = 9,
        InOutCubic = 10,
        InQuart = 11,
        OutQuart = 12,
        InOutQuart = 13
    }

    public enum LoopType
    {
        Restart = 0,
        Yoyo = 1,
        Incremental = 2
    }

    public enum RotateMode
    {
        Fast = 0,
        FastBeyond360 = 1,
        WorldAxisAdd = 2,
        LocalAxisAdd = 3
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static bool hooked;

        /// <summary>Ease of new tweens (DOTween's default: OutQuad).</summary>
        public static Ease defaultEaseType = Ease.OutQuad;

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.FrameHooks += () => Update(Time.deltaTime);
            }
            tweens.Add(t);
        }

        /// <summary>Advances every live tween; those that complete or are killed leave the list.</summary>
        public static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
                if (t.active) t.Advance(deltaTime);
            tweens.RemoveAll(t => !t.active);
        }

        public static Sequence Sequence() => new Sequence();

        /// <summary>Tweens a float from the getter's value (when it starts) to endValue, through the setter.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(setter.Target, duration, () => start = getter(),
                p => setter(start + (endValue - start) * p), () => Math.Abs(getter() - endValue));
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            if (targetOrId == null) return false;
            foreach (Tween t in tweens)
                if (t.active && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)) && (!alsoCheckIfIsPlaying || t.IsPlaying()))
                    return true;
            return false;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int killed = 0;
            if (targetOrId == null) return 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                {
                    t.Kill(complete);
                    killed++;
                }
            return killed;
        }

        public static int KillAll(bool complete = false)
        {
            int killed = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active) { t.Kill(complete); killed++; }
            tweens.Clear();
            return killed;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { float u = 1f - t; return 1f - u * u * u; }
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: { float u = 1f - t; return 1f - u * u * u * u; }
                case Ease.InOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (1f - t) * (1f - t) * (1f - t) * (1f - t);
                default: { float u = 1f - t; return 1f - u * u; } // OutQuad
            }
        }
    }

    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal bool active = true;
        internal float duration;
        internal float delay;
        internal float elapsedDelay;
        internal float elapsed;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool speedBased;
        internal bool started;
        internal bool isPlaying = true;
        internal TweenCallback onComplete;

        internal Tween()
        {
            DOTween.Add(this);
        }

        public bool IsActive() => active;

        public bool IsPlaying() => active && isPlaying;

        internal bool completed;

        public float Duration(bool includeLoops = true) =>
            includeLoops && loops > 1 ? duration * loops : includeLoops && loops < 0 ? float.PositiveInfinity : duration;

        /// <summary>Stops the tween. With complete, it first jumps to its end and fires OnComplete
        /// (a tween that loops forever has no end: it is only killed).</summary>
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && loops >= 0)
            {
                if (!started) Begin();
                Finish();
                return;
            }
            active = false;
        }

        public void Complete()
        {
            if (active && loops >= 0)
            {
                if (!started) Begin();
                Finish();
            }
        }

        public void Pause() => isPlaying = false;

        public void Play() => isPlaying = true;

        internal bool TargetGone() => target is UnityEngine.Object o && o == null;

        internal void Advance(float dt)
        {
            if (!active || !isPlaying) return;
            if (TargetGone()) { active = false; return; }
            if (!started)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                Begin();
            }
            elapsed += dt;
            if (loops >= 0 && elapsed >= duration * Math.Max(1, loops))
            {
                Finish();
                return;
            }
            if (duration <= 0f) return;
            int loop = (int)(elapsed / duration);
            float local = (elapsed - loop * duration) / duration;
            // Incremental loops run as Restart here. DOTween's Incremental loop starts each cycle
            // from where the previous one ended.
            if (loopType == LoopType.Yoyo && loop % 2 == 1) local = 1f - local;
            Apply(local, loop);
        }

        private void Begin()
        {
            started = true;
            Startup();
        }

        private void Finish()
        {
            int lastLoop = Math.Max(1, loops) - 1;
            Apply(loopType == LoopType.Yoyo && lastLoop % 2 == 1 ? 0f : 1f, lastLoop);
            active = false;
            completed = true;
            if (onComplete != null)
            {
                try { onComplete(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>Takes the start values (when the delay is over).</summary>
        internal abstract void Startup();

        /// <summary>Sets the value at the given position 0..1 of one loop.</summary>
        internal abstract void Apply(float position, int loop);
    }

    public sealed class Tweener : Tween
    {
        private readonly Action startup;
        private readonly Action<float> setter;
        private readonly Func<float> distance;

        internal Tweener(object target, float duration, Action startup, Action<float> setter, Func<float> distance)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.setter = setter;
            this.distance = distance;
        }

        internal override void Startup()
        {
            startup();
            // A speed-based tween was given units per second: its duration is distance / speed.
            if (speedBased && distance != null) duration = duration > 0f ? distance() / duration : 0f;
        }

        internal override void Apply(float position, int loop)
        {
            if (TargetGone()) { active = false; return; }
            setter(DOTween.Evaluate(ease, position));
        }
    }

    /// <summary>A sequence with nothing in it: after its delay it completes, a timer.</summary>
    public sealed class Sequence : Tween
    {
        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override void Startup() { }

        internal override void Apply(float position, int loop) { }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? DOTween.defaultEaseType : ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween => SetLoops(t, loops, LoopType.Restart);

        /// <summary>-1 loops forever; 0 counts as 1.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>The duration given becomes a speed in units per second.</summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            t.speedBased = isSpeedBased;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = default;
            return new Tweener(target, duration, () => start = target.position,
                p => target.position = Snap(Vector3.Lerp(start, endValue, p), snapping),
                () => Vector3.Distance(target.position, endValue));
        }

        /// <summary>Moves by the amount, adding to whatever else moves the object at the same time.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 applied = Vector3.zero;
            return new Tweener(target, duration, () => applied = Vector3.zero, p =>
            {
                Vector3 now = Snap(byValue * p, snapping);
                target.localPosition += now - applied;
                applied = now;
            }, () => byValue.magnitude);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return new Tweener(target, duration, () => start = target.localScale,
                p => target.localScale = Vector3.Lerp(start, endValue, p),
                () => Vector3.Distance(target.localScale, endValue));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        /// <summary>Rotates to the Euler angles; Fast takes the shortest way round on each axis.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = default, change = default;
            return new Tweener(target, duration, () =>
            {
                start = target.eulerAngles;
                change = endValue - start;
                if (mode == RotateMode.Fast)
                    change = new Vector3(ShortestAngle(change.x), ShortestAngle(change.y), ShortestAngle(change.z));
                else if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) change = endValue;
            }, p => target.eulerAngles = start + change * p, () => change.magnitude);
        }

        /// <summary>Kills the tweens whose target is this component; their OnComplete does not fire unless complete.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        internal static Vector3 Snap(Vector3 v, bool snapping) =>
            snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;

        private static float ShortestAngle(float a)
        {
            a %= 360f;
            if (a > 180f) a -= 360f;
            else if (a < -180f) a += 360f;
            return a;
        }

        internal static Color LerpColor(Color a, Color b, float t) =>
            new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);

        internal static float ColorDistance(Color a, Color b) =>
            (float)Math.Sqrt((a.r - b.r) * (a.r - b.r) + (a.g - b.g) * (a.g - b.g) + (a.b - b.b) * (a.b - b.b) + (a.a - b.a) * (a.a - b.a));
    }

    /// <summary>DOTween's UI module: RectTransform and Graphic shortcuts.</summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.anchoredPosition.y, p =>
            {
                float y = start + (endValue - start) * p;
                target.anchoredPosition = new Vector2(target.anchoredPosition.x, snapping ? (float)Math.Round(y) : y);
            }, () => Math.Abs(target.anchoredPosition.y - endValue));
        }

        public static Tweener DOColor(this UnityEngine.UI.Graphic target, Color endValue, float duration)
        {
            Color start = default;
            return new Tweener(target, duration, () => start = target.color,
                p => target.color = ShortcutExtensions.LerpColor(start, endValue, p),
                () => ShortcutExtensions.ColorDistance(target.color, endValue));
        }
    }

    /// <summary>DOTween's Sprite module.</summary>
    public static class DOTweenModuleSprite
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color start = default;
            return new Tweener(target, duration, () => start = target.color,
                p => target.color = ShortcutExtensions.LerpColor(start, endValue, p),
                () => ShortcutExtensions.ColorDistance(target.color, endValue));
        }
    }
}
