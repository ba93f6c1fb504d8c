// Stand-in for DOTween (DG.Tweening): the Tween, Tweener and Sequence classes and the callback delegates.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed, delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool autoKill = true, started, complete, killed, nested;
        internal int frame = Time.frameCount;
        internal TweenCallback onComplete;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal bool TargetGone { get { return target is UnityEngine.Object o && o == null; } }

        /// <summary>Sets the value for `time` seconds in (loops counted); at the end fires OnComplete once.</summary>
        internal void Goto(float time)
        {
            if (TargetGone) return;
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed = Math.Min(time, FullDuration);
            bool end = elapsed >= FullDuration;
            int loop = end ? loops - 1 : (duration > 0 ? (int)(elapsed / duration) : 0);
            float t = end || duration <= 0 ? 1f : elapsed / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            Apply((loopType == LoopType.Incremental ? loop : 0) + Evaluate(t));
            if (end && !complete)
            {
                complete = true;
                if (onComplete != null) onComplete();
            }
        }

        float Evaluate(float t)
        {
            if (curve != null) return curve.Evaluate(t);
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
                // Every ease not listed, such as the Cubic, Expo, Elastic, Back and Bounce
                // families, runs linear in this stub, unlike DOTween, which shapes each of them.
                default: return t;
            }
        }

        internal abstract void Startup();
        internal abstract void Apply(float eased);

        /// <summary>Goes back to the start values so the tween plays again (a delay already waited is not waited again).</summary>
        internal virtual void Rewind()
        {
            if (started && !TargetGone) Apply(0f);
            elapsed = 0f;
            complete = false;
        }

        /// <summary>
        /// includeDelay is ignored here: the tween is only rewound, so a delay already waited is
        /// not waited again, whereas DOTween's Restart waits the delay again when includeDelay is
        /// true.
        /// </summary>
        public void Restart(bool includeDelay = true)
        {
            Rewind();
        }
    }

    public abstract class Tweener : Tween
    {
        /// <summary>Jumps to the end value now and tweens back to the current one.</summary>
        public abstract Tweener From();
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        T start, end;

        internal TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
            DOTween.Add(this);
        }

        /// <summary>Set by shortcuts whose end value depends on the start (DORotate).</summary>
        internal Func<T, T> endFromStart;

        internal override void Startup()
        {
            start = getter();
            if (endFromStart != null) end = endFromStart(start);
        }

        internal override void Apply(float eased)
        {
            setter(lerp(start, end, eased));
        }

        public override Tweener From()
        {
            if (started || TargetGone) return this;
            started = true;
            start = end;
            end = getter();
            setter(start);
            return this;
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, object>> items = new List<KeyValuePair<float, object>>();
        float prevTime = -1f;

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.Add(this);
        }

        public Sequence Append(Tween t)
        {
            t.nested = true;
            DOTween.Remove(t);
            items.Add(new KeyValuePair<float, object>(duration, t));
            duration += t.FullDuration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new KeyValuePair<float, object>(duration, callback));
            return this;
        }

        internal override void Startup()
        {
            prevTime = -1f;
        }

        internal override void Apply(float eased)
        {
            float time = eased * duration;
            foreach (var item in items)
            {
                if (item.Value is Tween child)
                {
                    if (time >= item.Key && !child.complete) child.Goto(time - item.Key);
                }
                else if (item.Key > prevTime && item.Key <= time)
                {
                    ((TweenCallback)item.Value)();
                }
            }
            prevTime = time;
        }

        /// <summary>Rewinds the children last to first, so each target ends at its first start value.</summary>
        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].Value is Tween child) child.Rewind();
            }
            prevTime = -1f;
            elapsed = 0f;
            complete = false;
        }
    }
}
