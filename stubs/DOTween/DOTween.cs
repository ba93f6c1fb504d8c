// Stand-in for DOTween (DG.Tweening): the DOTween entry class and the hidden component that ticks tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent manager;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float>(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        /// <summary>Registers a new tween. A destroyed manager (EngineLoop.Reset) takes its tweens with it.</summary>
        internal static void Add(Tween t)
        {
            if (manager == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                manager = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        /// <summary>Kills the running top-level tweens of a target (tweens inside a Sequence are left alone).</summary>
        internal static int Kill(object target, bool complete)
        {
            int killed = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.target != target) continue;
                if (complete && t.loops >= 0) t.Goto(t.FullDuration);
                t.killed = true;
                killed++;
            }
            tweens.RemoveAll(t => t.killed);
            return killed;
        }

        /// <summary>One frame: tweens made this frame wait for the next, a delayed one for its delay; a tween whose target is destroyed dies silently.</summary>
        internal static void Tick(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.nested || t.frame == Time.frameCount || (t.complete && !t.autoKill)) continue;
                if (t.TargetGone)
                {
                    t.killed = true;
                    continue;
                }
                float wait = System.Math.Min(t.delay, dt);
                t.delay -= wait;
                if (t.delay > 0f) continue;
                t.Goto(t.elapsed + dt - wait);
                if (t.complete && t.autoKill) t.killed = true;
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }
}
