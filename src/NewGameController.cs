using UnityEngine;

/// <summary>
/// The rules of the game's current version: whether spent energy comes back with time.
/// </summary>
public class NewGameController : MonoBehaviour
{
    private static NewGameController instance;

    public static NewGameController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<NewGameController>();
            }
            return instance;
        }
    }

    public bool CanUseEnergyTimer = true;
}
