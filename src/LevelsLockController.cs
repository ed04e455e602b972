using System.Collections.Generic;
using AssemblyCSharp;
using Levels;
using UnityEngine;

/// <summary>
/// Which levels the player can play: the first one, the ones unlocked for good and the ones unlocked for a time.
/// </summary>
public class LevelsLockController : MonoBehaviour
{
    private static LevelsLockController instance;

    public static LevelsLockController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LevelsLockController>();
            }
            return instance;
        }
    }

    private const string unlockedDataName = "LevelUnlocked_";
    private const string unlockedTemporarilyDataName = "LevelUnlockedTemporarily_";

    public List<LevelBase> UnlockedLevels
    {
        get
        {
            List<LevelBase> unlocked = new List<LevelBase>();
            LevelBase[] levels = LevelsController.INSTANCE.Levels;
            for (int i = 0; i < levels.Length; i++)
            {
                System.DateTime? unlockedUntil = UserDataManager.Instance.LoadDateTime(unlockedTemporarilyDataName + levels[i].Name);
                if (i == 0 || UserDataManager.Instance.LoadBool(unlockedDataName + levels[i].Name, false)
                    || (unlockedUntil.HasValue && unlockedUntil.Value > PluginManagerUtils.GetServerSideTime()))
                {
                    unlocked.Add(levels[i]);
                }
            }
            return unlocked;
        }
    }

    public void UnlockTemporarily(LevelBase level, int minutes)
    {
        UserDataManager.Instance.Save(unlockedTemporarilyDataName + level.Name, PluginManagerUtils.GetServerSideTime().AddMinutes(minutes));
    }
}
