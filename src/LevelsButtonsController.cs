using System;
using AssemblyCSharp;
using Levels;
using LineCustomization;
using UnityEngine;

/// <summary>
/// The list of levels that the player picks from: the level in focus (the first one until the player moves
/// on, the only one loaded), the level after a level, and the temporary unlock of the level in focus.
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

    /// <summary>A level button: the level comes in focus, loaded in place of the last one with its hero wearing the skin worn, and is picked.</summary>
    public void FocusLevel(LevelBase level)
    {
        LevelBase focused = CurrentFocusedLevel;
        if (level != focused)
        {
            focused.LevelSoundtrackObject.Stop();
            focused.gameObject.SetActive(false);
            focusedLevelIndex = Array.IndexOf(LevelsController.INSTANCE.Levels, level);
            level.gameObject.SetActive(true);
            LineCustomizationController.Instance.Wear(LineCustomizationController.Instance.CurrentSettings);
        }
        GameController.Instance.SetGameState(GameState.LEVEL_PICK);
    }

    public void UnlockLevelTemoporarly()
    {
        LevelsLockController.Instance.UnlockTemporarily(CurrentFocusedLevel, PluginManagerUtils.GetKeyValue("DL_LevelUnlockMinutesFromVideo", 30));
    }
}
