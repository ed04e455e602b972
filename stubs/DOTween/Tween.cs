// Stand-in for DOTween (DG.Tweening, by Demigiant): Tween, Tweener and Sequence. A tween starts after its
// delay, takes its start value then, moves its value over the frames along its ease curve, loops
// (Restart or Yoyo), fires its callbacks, and is killed when complete. Everything asked of a killed tween
// does nothing. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;
        internal float delay;
        internal float elapsedDelay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType;
        internal object target;
        internal bool active = true;
        internal bool isSequenced;
        internal bool isPlaying;
        internal bool isBackwards;
        internal bool isComplete;
        internal bool startupDone;
        internal bool playedOnce;
        internal float position;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal TweenCallback onRewind;

        internal Tween(float duration, Ease ease, bool autoPlay)
        {
            this.duration = duration;
            easeType = ease;
            isPlaying = autoPlay;
            DOTween.Add(this);
        }

        /// <summary>Time played, loops included, delay excluded.</summary>
        public float fullPosition { get { return position; } }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        /// <summary>Takes the start values, once, when the tween first moves.</summary>
        internal abstract void Startup();

        /// <summary>Shows the tween at a time within one loop.</summary>
        internal abstract void Apply(float loopTime);

        internal void Goto(float to)
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            position = to;
            int loop = duration > 0f ? (int)(to / duration) : 0;
            float loopTime = to - loop * duration;
            if (to > 0f && loopTime <= 0f)
            {
                loop--;
                loopTime = duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) loopTime = duration - loopTime;
            Apply(loopTime);
        }

        internal void Update(float deltaTime)
        {
            if (!active || !isPlaying) return;
            if (isBackwards)
            {
                if (position - deltaTime > 0f)
                {
                    Goto(position - deltaTime);
                    return;
                }
                Goto(0f);
                isPlaying = false;
                isBackwards = false;
                if (onRewind != null) onRewind();
                return;
            }
            if (elapsedDelay < delay)
            {
                elapsedDelay += deltaTime;
                if (elapsedDelay < delay) return;
                deltaTime = elapsedDelay - delay;
            }
            if (!playedOnce)
            {
                playedOnce = true;
                if (!startupDone) Goto(0f);
                if (onStart != null) onStart();
                if (!active || !isPlaying) return;
            }
            float to = Math.Min(position + deltaTime, FullDuration);
            Goto(to);
            if (to >= FullDuration) Complete();
        }

        void Complete()
        {
            isPlaying = false;
            isComplete = true;
            if (onComplete != null) onComplete();
            if (active && isComplete) Kill(false);
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete && !isComplete && loops >= 0)
            {
                Goto(FullDuration);
                isPlaying = false;
                isComplete = true;
                if (onComplete != null) onComplete();
            }
            active = false;
            KillChildren();
        }

        internal virtual void KillChildren() { }

        internal void Rewind(bool includeDelay)
        {
            if (!active) return;
            isPlaying = false;
            isBackwards = false;
            isComplete = false;
            if (includeDelay) elapsedDelay = 0f;
            if (position > 0f)
            {
                Goto(0f);
                if (onRewind != null) onRewind();
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> setup;
        Action<float> apply;

        /// <summary>A tween of one value: setup takes the start value and gives back what sets the value at an eased time (0 to 1).</summary>
        internal Tweener(object target, float duration, Func<Action<float>> setup)
            : base(duration, Ease.OutQuad, DOTween.defaultAutoPlay == AutoPlay.All || DOTween.defaultAutoPlay == AutoPlay.AutoPlayTweeners)
        {
            this.target = target;
            this.setup = setup;
        }

        internal override void Startup() { apply = setup(); }

        internal override void Apply(float loopTime) { apply(Evaluate(easeType, duration > 0f ? loopTime / duration : 1f)); }

        static float Evaluate(Ease ease, float p)
        {
            const float half = (float)(Math.PI / 2);
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InSine: return 1f - (float)Math.Cos(p * half);
                case Ease.OutSine: return (float)Math.Sin(p * half);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * p) - 1f);
                case Ease.InCubic: return p * p * p;
                case Ease.OutCubic: p -= 1f; return p * p * p + 1f;
                case Ease.OutBack: p -= 1f; return p * p * (2.70158f * p + 1.70158f) + 1f;
                case Ease.OutBounce:
                    if (p < 1f / 2.75f) return 7.5625f * p * p;
                    if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
                    if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
                    p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
                default: return -p * (p - 2f); // OutQuad, also for Unset
            }
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        readonly List<float> starts = new List<float>();
        float lastTime;

        internal Sequence() : base(0f, Ease.Linear, DOTween.defaultAutoPlay == AutoPlay.All || DOTween.defaultAutoPlay == AutoPlay.AutoPlaySequences) { }

        /// <summary>Puts a tween at the end of the sequence; the sequence plays it from then on.</summary>
        internal void Add(Tween tween)
        {
            tween.isSequenced = true;
            children.Add(tween);
            starts.Add(duration);
            duration += tween.delay + tween.FullDuration;
        }

        internal override void Startup() { }

        /// <summary>Shows each child at its own time; backwards from the last, so that each one ends at its start value.</summary>
        internal override void Apply(float loopTime)
        {
            bool backwards = loopTime < lastTime;
            lastTime = loopTime;
            for (int k = 0; k < children.Count; k++)
            {
                int i = backwards ? children.Count - 1 - k : k;
                float local = loopTime - starts[i] - children[i].delay;
                if (local < 0f && !children[i].startupDone) continue;
                children[i].Goto(Mathf.Clamp(local, 0f, children[i].FullDuration));
            }
        }

        internal override void KillChildren()
        {
            foreach (Tween child in children) child.Kill(false);
        }
    }
}
