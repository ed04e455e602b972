// Stand-in for DOTween (DG.Tweening, by Demigiant), which is not to be had here: the enums, callbacks and the
// DOTween class that src/ uses. As the real DOTween does, a hidden "[DOTween]" GameObject kept with
// DontDestroyOnLoad is made on first use; its Update advances the tweens by Time.deltaTime each frame.
// Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>Ease curves; Unset means the default ease (OutQuad).</summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, OutQuad, InCubic, OutCubic, OutBack, OutBounce }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast = 0, LocalAxisAdd = 3 }

    public enum AutoPlay { None, AutoPlaySequences, AutoPlayTweeners, All }

    public static class DOTween
    {
        public static AutoPlay defaultAutoPlay = AutoPlay.All;

        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent updater;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(null, duration, () => getter(), v => setter(v), endValue);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                int start = getter();
                return e => setter((int)Math.Round(start + (endValue - start) * e));
            });
        }

        public static Sequence Sequence() { return new Sequence(); }

        /// <summary>A tween of a float of a target, from the value it has when the tween starts.</summary>
        internal static Tweener To(object target, float duration, Func<float> get, Action<float> set, float endValue)
        {
            return new Tweener(target, duration, () =>
            {
                float start = get();
                return e => set(start + (endValue - start) * e);
            });
        }

        /// <summary>A tween of a vector of a target, from the value it has when the tween starts.</summary>
        internal static Tweener To(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 start = get();
                return e => set(start + (endValue - start) * e);
            });
        }

        /// <summary>Takes a new tween into the update; the updater of an earlier boot of the engine is gone, and its tweens with it.</summary>
        internal static void Add(Tween tween)
        {
            if (!updater)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]", typeof(DOTweenComponent));
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.GetComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
        }

        internal static IEnumerable<Tween> Active() { return tweens.FindAll(t => t.active); }

        /// <summary>Advances the tweens that were playing at the start of the frame; a tween made or killed by a callback counts from then on.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
                if (tween.active && !tween.isSequenced) tween.Update(deltaTime);
            tweens.RemoveAll(t => !t.active || t.isSequenced);
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }
}
