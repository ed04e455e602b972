using AssemblyCSharp;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// At its moment of the level, turns the world to a colour set: the set becomes the one in use and the camera's
/// background takes its colour over the duration.
/// </summary>
public class EnvColorAnimator : TimeAnimator
{
    public ColorSetEditor colorSet;

    private float duration;
    private Tween tween;

    public void SetDuration(float duration)
    {
        this.duration = duration;
    }

    protected override void TimeTriggered(bool initTrigger = false)
    {
        base.TimeTriggered(initTrigger);
        EnvColorEffect.INSTANCE.CurrentColorSet = colorSet;
        Camera camera = CameraHolder.INSTANCE.MainCamera;
        Color from = camera.backgroundColor;
        float progress = 0f;
        if (tween != null)
        {
            tween.Kill();
        }
        tween = DOTween.To(() => progress, x =>
        {
            progress = x;
            camera.backgroundColor = Color.Lerp(from, colorSet.BackgroundColor, x);
        }, 1f, duration);
    }
}
