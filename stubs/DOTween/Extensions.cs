// Stand-in for DOTween (DG.Tweening, by Demigiant): the settings, control and shortcut extension methods
// that src/ calls. Part of stubs/, see README.md.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return Set(t, x => x.easeType = ease); }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { return Set(t, x => x.delay = delay); }

        /// <summary>-1 loops for ever; 0 is one loop.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            return Set(t, x =>
            {
                x.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
                x.loopType = loopType;
            });
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { return Set(t, x => x.onStart = action); }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { return Set(t, x => x.onComplete = action); }

        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { return Set(t, x => x.onRewind = action); }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && s.active && t != null && t.active) s.Add(t);
            return s;
        }

        /// <summary>Changes a setting of a live tween; a killed one is left as it is.</summary>
        static T Set<T>(T t, Action<T> change) where T : Tween
        {
            if (t != null && t.active) change(t);
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Kills the tween; with complete, it first goes to its end and fires OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.Kill(complete);
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.isPlaying && (t.isBackwards || !t.isComplete)) t.isPlaying = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.isPlaying = false;
            return t;
        }

        /// <summary>Goes back to the start, fires OnRewind, and plays again.</summary>
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || !t.active) return;
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.Rewind(includeDelay);
            t.isPlaying = true;
        }

        /// <summary>Goes back to the start and pauses; fires OnRewind if it was not at the start.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t != null) t.Rewind(includeDelay);
        }

        /// <summary>Plays backwards to the start, then pauses and fires OnRewind.</summary>
        public static void SmoothRewind(this Tween t)
        {
            if (t == null || !t.active || t.position <= 0f) return;
            t.isBackwards = true;
            t.isPlaying = true;
            t.isComplete = false;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.isPlaying;
        }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (t == null || !t.active) return 0f;
            return includeLoops ? t.FullDuration : t.duration;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, duration, () => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue);
        }

        /// <summary>Fast: to the end angles the shortest way. LocalAxisAdd: by the given angles on top of the start rotation.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () =>
            {
                Quaternion startRotation = target.localRotation;
                if (mode == RotateMode.LocalAxisAdd) return e => target.localRotation = startRotation * Quaternion.Euler(endValue * e);
                Vector3 start = target.localEulerAngles;
                Vector3 change = endValue - start;
                for (int i = 0; i < 3; i++) change[i] = Mathf.Repeat(change[i] + 180f, 360f) - 180f;
                return e => target.localRotation = Quaternion.Euler(start + change * e);
            });
        }

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return new Tweener(target, duration, Shake(() => target.localPosition, v => target.localPosition = Snap(v, snapping), duration, strength, vibrato, randomness, fadeOut));
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return new Tweener(target, duration, Shake(() => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), duration, strength, vibrato, randomness, fadeOut));
        }

        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return new Tweener(target, duration, Shake(() => target.localScale, v => target.localScale = v, duration, strength, vibrato, randomness, fadeOut));
        }

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () => target.intensity, v => target.intensity = v, endValue);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () => target.alpha, v => target.alpha = v, endValue);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, duration, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, Snap(y, snapping)), endValue);
        }

        /// <summary>Kills the tweens of this target; gives back how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            int killed = 0;
            foreach (Tween tween in DOTween.Active())
            {
                if (tween.target != (object)target) continue;
                tween.Kill(complete);
                killed++;
            }
            return killed;
        }

        static float Snap(float value, bool snapping) { return snapping ? (float)Math.Round(value) : value; }

        static Vector3 Snap(Vector3 value, bool snapping) { return new Vector3(Snap(value.x, snapping), Snap(value.y, snapping), Snap(value.z, snapping)); }

        /// <summary>
        /// Vibrato steps a second to points around the start value within the strength (smaller towards the end when
        /// fading out), each step turned from the last by up to the randomness in degrees, back at the start at the end.
        /// </summary>
        static Func<Action<float>> Shake(Func<Vector3> get, Action<Vector3> set, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            return () =>
            {
                Vector3 start = get();
                int count = Mathf.Max(2, (int)(vibrato * duration));
                Vector3[] points = new Vector3[count + 1];
                float mix = Mathf.Clamp01(randomness / 180f);
                for (int i = 1; i < count; i++)
                {
                    Vector3 random = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                    Vector3 direction = (i % 2 == 0 ? -Vector3.one : Vector3.one) * (1f - mix) + random * mix;
                    points[i] = Vector3.Scale(strength, direction) * (fadeOut ? (count - i) / (float)count : 1f);
                }
                return e =>
                {
                    float step = Mathf.Clamp01(e) * count;
                    int i = Math.Min((int)step, count - 1);
                    set(start + points[i] + (points[i + 1] - points[i]) * (step - i));
                };
            };
        }
    }
}
