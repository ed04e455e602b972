using BRANODEX.Utils;
using Monetyzation;
using UnityEngine;

/// <summary>
/// The menu's play button: on a level that is open it spends a cube and takes the game to TAP_TO_PLAY; on a
/// locked level, or without a cube, nothing starts.
/// </summary>
public class PlayButton : MonoBehaviour
{
    public void Clicked()
    {
        if (!LevelsLockController.Instance.UnlockedLevels.Contains(LevelsButtonsController.Instance.CurrentFocusedLevel))
        {
            if (PMLogger.DEBUG) PMLogger.Log("PlayButton: " + LevelsButtonsController.Instance.CurrentFocusedLevel.Name + " is locked");
            return;
        }
        if (EnergyController.Instance.ConsumeEnergy())
        {
            GameController.Instance.SetGameState(GameState.TAP_TO_PLAY);
        }
    }
}
