using CoreUi;
using UnityEngine;

/// <summary>
/// The counters on top of the screen (energy, coins, gems): hidden while a panel needs the room, and shown
/// again as they were.
/// </summary>
public class CountersController : MonoBehaviour
{
    private static CountersController instance;

    public static CountersController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CountersController>();
            }
            return instance;
        }
    }

    public UiAnimation[] counters = new UiAnimation[0];

    private bool[] savedStates;

    public void HideAndSaveCounters(bool now)
    {
        if (savedStates == null)
        {
            savedStates = new bool[counters.Length];
            for (int i = 0; i < counters.Length; i++)
            {
                savedStates[i] = counters[i].IsShown;
            }
        }
        foreach (UiAnimation counter in counters)
        {
            if (now)
            {
                counter.HideNow();
            }
            else
            {
                counter.Hide();
            }
        }
    }

    public void ShowSavedCounetrs(bool now)
    {
        if (savedStates == null)
        {
            return;
        }
        for (int i = 0; i < counters.Length; i++)
        {
            if (!savedStates[i])
            {
                continue;
            }
            if (now)
            {
                counters[i].ShowNow();
            }
            else
            {
                counters[i].Show();
            }
        }
        savedStates = null;
    }
}
