using System;
using AssemblyCSharp;
using Levels;
using UnityEngine;

/// <summary>
/// The list of levels that the player picks from: the level in focus (the first one until the player moves
/// on), the level after a level, and the temporary unlock of the level in focus.
/// </summary>
public class LevelsButtonsController : MonoBehaviour
{
    private static LevelsButtonsController instance;

    public static LevelsButtonsController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LevelsButtonsController>();
            }
            return instance;
        }
    }

    private int focusedLevelIndex;

    public LevelBase CurrentFocusedLevel
    {
        get
        {
            LevelBase[] levels = LevelsController.INSTANCE.Levels;
            return levels.Length > 0 ? levels[focusedLevelIndex] : null;
        }
    }

    public LevelBase GetNextLevel(LevelBase level)
    {
        LevelBase[] levels = LevelsController.INSTANCE.Levels;
        return levels[(Array.IndexOf(levels, level) + 1) % levels.Length];
    }

    public void UnlockLevelTemoporarly()
    {
        LevelsLockController.Instance.UnlockTemporarily(CurrentFocusedLevel, PluginManagerUtils.GetKeyValue("DL_LevelUnlockMinutesFromVideo", 30));
    }
}
