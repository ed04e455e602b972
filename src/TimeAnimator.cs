using BRANODEX.Utils;
using Levels;
using UnityEngine;

/// <summary>
/// Something of a level (one of its children) that happens at a moment of its clock (TriggerTime): it is triggered once when the running
/// level's clock passes that moment (or when forced), and set back when the level is reset.
/// </summary>
public class TimeAnimator : MonoBehaviour
{
    public float TriggerTime;

    /// <summary>Seconds that the animation waits once triggered.</summary>
    public float TriggeredTimeDelay;

    private LevelBase level;
    private bool triggered;

    protected virtual void Start()
    {
        level = GetComponentInParent<LevelBase>();
        LevelBase.LevelResetedEvent += LevelReseted;
    }

    protected virtual void OnEnable()
    {
        triggered = false;
    }

    void OnDestroy()
    {
        LevelBase.LevelResetedEvent -= LevelReseted;
    }

    void LevelReseted(LevelBase reseted)
    {
        if (reseted == level)
        {
            ResetAnimation();
        }
    }

    void Update()
    {
        if (!triggered && level != null && level.IsPlaying && level.CurrentTime >= TriggerTime)
        {
            ForceTrigger();
        }
    }

    public virtual void ForceTrigger()
    {
        TimeTriggered();
    }

    protected virtual void TimeTriggered(bool initTrigger = false)
    {
        if (PMLogger.DEBUG) PMLogger.Log(GetType().Name + " " + name + " triggered");
        triggered = true;
    }

    public virtual void ResetAnimation()
    {
        triggered = false;
    }
}
