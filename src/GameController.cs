using System;
using BRANODEX.Utils;
using UnityEngine;

/// <summary>
/// Holds the game's state: changes it (the listeners of OnGameStateWillChange can prevent a change) and shows
/// the state's screen, goes back to the last one, tells when the app is paused and whether this is the first
/// launch of the game.
/// </summary>
public class GameController : MonoBehaviour
{
    [Serializable]
    public class StateScreen
    {
        public GameState state;
        public CoreUi.UiAnimation screen;
    }

    private static GameController instance;

    public static GameController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameController>();
            }
            return instance;
        }
    }

    private const string launchedDataName = "gameLaunched";

    public delegate void GameStateChangedDelegate(GameState state, object[] args);
    public delegate void GameStateWillChangeDelegate(GameState current, GameState next, ref bool preventChange);

    public event GameStateChangedDelegate OnGameStateChangedEvent;
    public event GameStateWillChangeDelegate OnGameStateWillChange;
    public event Action<bool> OnGamePaused;

    /// <summary>The screen of each state (a screen may serve several states); the others hide.</summary>
    public StateScreen[] screens = new StateScreen[0];

    private GameState lastGameState;

    public GameState CurrentGameState { get; private set; }

    public bool IsFirstLaunch { get; private set; }

    private void Awake()
    {
        IsFirstLaunch = !UserDataManager.Instance.LoadBool(launchedDataName, false);
        UserDataManager.Instance.Save(launchedDataName, true);
    }

    public void SetGameState(GameState state)
    {
        bool preventChange = false;
        if (OnGameStateWillChange != null)
        {
            OnGameStateWillChange(CurrentGameState, state, ref preventChange);
        }
        if (preventChange)
        {
            if (PMLogger.DEBUG) PMLogger.Log("GameController: change to " + state + " prevented");
            return;
        }

        lastGameState = CurrentGameState;
        CurrentGameState = state;
        if (PMLogger.DEBUG) PMLogger.Log("GameController: " + lastGameState + " -> " + state);
        ShowScreen(state);
        PluginManager.SetInGameplay(state == GameState.GAMEPLAY);

        if (OnGameStateChangedEvent != null)
        {
            OnGameStateChangedEvent(state, new object[0]);
        }
    }

    private void ShowScreen(GameState state)
    {
        CoreUi.UiAnimation shown = null;
        foreach (StateScreen screen in screens)
        {
            if (screen.state == state)
            {
                shown = screen.screen;
            }
        }
        foreach (StateScreen screen in screens)
        {
            if (screen.screen != shown)
            {
                screen.screen.Hide();
            }
        }
        if (shown != null && !shown.IsShown)
        {
            shown.Show();
        }
    }

    public void SetLastGameState()
    {
        SetGameState(lastGameState);
    }

    private void OnApplicationPause(bool paused)
    {
        if (OnGamePaused != null)
        {
            OnGamePaused(paused);
        }
    }
}
