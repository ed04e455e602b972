using System;
using AssemblyCSharp;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A set of tweens of its object (move, scale, rotate) played together: each goes from the object's value at
/// its first animation to its end value (a new value, or added to the start), over its duration, looping back and forth if
/// asked. isAnim tells whether any is still running.
/// </summary>
public class AnimContainer : MonoBehaviour
{
    public enum AnimType
    {
        Move,
        Scale,
        Rotate
    }

    [Serializable]
    public class Anim
    {
        public AnimType type;
        public AnimationEndValueType endValueType = AnimationEndValueType.NEW;
        public Vector3 endValue;
        public float duration = 1f;
        public Ease ease = Ease.Linear;
        public bool yoyoLoop;
    }

    public Anim[] anims = new Anim[0];

    private Vector3[] startValues;
    private Tween[] tweens = new Tween[0];

    public bool isAnim
    {
        get { return Array.Exists(tweens, t => t.IsPlaying()); }
    }

    // the object's values when first animated
    private Vector3[] StartValues
    {
        get
        {
            if (startValues == null)
            {
                startValues = new Vector3[anims.Length];
                for (int i = 0; i < anims.Length; i++)
                {
                    startValues[i] = GetValue(anims[i].type);
                }
            }
            return startValues;
        }
    }

    public void StartAnim()
    {
        StopAnim(false);
        tweens = new Tween[anims.Length];
        for (int i = 0; i < anims.Length; i++)
        {
            tweens[i] = CreateTween(i);
        }
    }

    public void StopAnim()
    {
        StopAnim(false);
    }

    /// <summary>Stops the tweens, leaving the object at the end values (toEnd) or back at the start.</summary>
    public void StopAnim(bool toEnd)
    {
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].Kill();
        }
        tweens = new Tween[0];
        for (int i = 0; i < anims.Length; i++)
        {
            SetValue(anims[i].type, toEnd ? EndValue(i) : StartValues[i]);
        }
    }

    private Tween CreateTween(int i)
    {
        Anim anim = anims[i];
        Tweener tween;
        switch (anim.type)
        {
            case AnimType.Scale:
                tween = transform.DOScale(EndValue(i), anim.duration);
                break;
            case AnimType.Rotate:
                tween = transform.DOLocalRotate(EndValue(i), anim.duration);
                break;
            default:
                tween = transform.DOLocalMove(EndValue(i), anim.duration);
                break;
        }
        tween.SetEase(anim.ease);
        if (anim.yoyoLoop)
        {
            tween.SetLoops(-1, LoopType.Yoyo);
        }
        return tween;
    }

    private Vector3 EndValue(int i)
    {
        return anims[i].endValueType == AnimationEndValueType.ADD ? StartValues[i] + anims[i].endValue : anims[i].endValue;
    }

    private Vector3 GetValue(AnimType type)
    {
        switch (type)
        {
            case AnimType.Scale:
                return transform.localScale;
            case AnimType.Rotate:
                return transform.localEulerAngles;
            default:
                return transform.localPosition;
        }
    }

    private void SetValue(AnimType type, Vector3 value)
    {
        switch (type)
        {
            case AnimType.Scale:
                transform.localScale = value;
                break;
            case AnimType.Rotate:
                transform.localEulerAngles = value;
                break;
            default:
                transform.localPosition = value;
                break;
        }
    }
}
