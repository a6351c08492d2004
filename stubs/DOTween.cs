// Stand-in for DOTween (DG.Tweening): tweens and delayed calls advanced each frame by a runner object kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three of DOTween's ease types exist in this stub.
    /// </summary>
    public enum Ease { Linear, InOutSine, OutExpo }

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal float duration, time;
        internal int loops = 1;
        internal LoopType loopType;
        /// <summary>
        /// The ease is left at the enum default, Linear, whereas DOTween's own default ease for
        /// tweens is OutQuad.
        /// </summary>
        internal Ease ease;
        internal bool unscaled, started;
        internal Object target;
        internal TweenCallback onComplete;

        internal float Span { get { return duration * Math.Max(loops, 1); } }

        internal virtual void Begin() { }

        internal virtual void Apply(float v) { }

        // Places the tween at a time from its start (loops included): captures the start value first.
        internal void Goto(float t)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            int loop = duration > 0 ? (int)(t / duration) : 0;
            float p = duration > 0 ? t / duration - loop : 1;
            if (loops >= 0 && loop >= loops)
            {
                loop = Math.Max(loops, 1) - 1;
                p = 1;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                p = 1 - p;
            if (ease == Ease.InOutSine)
                p = (float)(1 - Math.Cos(Math.PI * p)) / 2;
            else if (ease == Ease.OutExpo)
                p = p >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * p);
            Apply(p);
        }

        // Advances by dt; true when finished (or its target was destroyed).
        internal bool Step(float dt)
        {
            if (!ReferenceEquals(target, null) && target == null)
                return true;
            time += dt;
            bool done = loops >= 0 && time >= Span;
            Goto(done ? Span : time);
            if (done && onComplete != null)
                onComplete();
            return done;
        }
    }

    public class Tweener : Tween
    {
        internal Func<Action<float>> begin;
        Action<float> set;

        internal override void Begin() { set = begin(); }

        internal override void Apply(float v) { set(v); }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();

        public Sequence Append(Tween t)
        {
            DOTween.Runner().tweens.Remove(t);
            items.Add(t);
            duration += t.Span;
            return this;
        }

        // Only the child holding the position is applied; children passed for the first time are run to
        // their end first, so each one starts from where the previous one ended.
        internal override void Apply(float v)
        {
            float pos = v * duration;
            for (int i = 0; i < items.Count; i++)
            {
                Tween t = items[i];
                if (pos <= t.Span || i == items.Count - 1)
                {
                    t.Goto(Math.Min(pos, t.Span));
                    return;
                }
                if (!t.started)
                    t.Goto(t.Span);
                pos -= t.Span;
            }
        }
    }

    class DOTweenRunner : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                bool done = true;
                try
                {
                    done = t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                if (done)
                    tweens.Remove(t);
            }
        }
    }

    public static class DOTween
    {
        static DOTweenRunner runner;

        // The runner is kept across scene loads and made again once destroyed (e.g. by Host.Reset),
        // dropping the tweens it held.
        internal static DOTweenRunner Runner()
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
            return runner;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Runner().tweens.Add(t);
            return t;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static Tweener To(Object target, float duration, Func<Action<float>> begin)
        {
            return Add(new Tweener { target = target, duration = duration, begin = begin });
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tween { duration = delay, unscaled = ignoreTimeScale, onComplete = callback });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.To(t, duration, () => { Vector3 s = t.position; return v => t.position = Vector3.Lerp(s, endValue, v); });
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.To(t, duration, () => { Vector3 s = t.localScale; return v => t.localScale = Vector3.Lerp(s, endValue, v); });
        }

        public static Tweener DOColor(this Light l, Color endValue, float duration)
        {
            return DOTween.To(l, duration, () => { Color s = l.color; return v => l.color = Color.Lerp(s, endValue, v); });
        }

        public static Tweener DOColor(this Material m, Color endValue, float duration)
        {
            return DOTween.To(m, duration, () => { Color s = m.color; return v => m.color = Color.Lerp(s, endValue, v); });
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // loops -1 repeats forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }
}
