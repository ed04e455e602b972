using UnityEngine;

/// <summary>
/// The popup that tells the player the energy has been refilled.
/// </summary>
public class EnergyRefillPopUp : MonoBehaviour
{
    private static EnergyRefillPopUp instance;

    private static EnergyRefillPopUp Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<EnergyRefillPopUp>();
            }
            return instance;
        }
    }

    public CoreUi.UiAnimation popup;

    public static void Show()
    {
        if (Instance != null)
        {
            Instance.popup.Show();
        }
    }

    public static void Hide()
    {
        if (Instance != null)
        {
            Instance.popup.Hide();
        }
    }
}
