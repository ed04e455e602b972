using System;
using LineCustomization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop of the line's skins: shows the skin in use, and offers one skin (line) with its name, price title,
/// new badge and lock (the time left when unlocked for a while); its video unlocks it for a while, its in-app buys it
/// (a skin whose in-app is bought is unlocked for good).
/// </summary>
public class ShopPanel : MonoBehaviour
{
    private static ShopPanel instance;

    public static ShopPanel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ShopPanel>();
            }
            return instance;
        }
    }

    public Text currentLineText;
    public LineCustomizationNames line;
    public Text nameText;
    public Text priceText;
    public GameObject newBadge;
    public Text lockText;

    public void SetCurrentLineParams(LineCustomizationNames type)
    {
        currentLineText.text = LineCustomizationController.Instance.GetName(type);
    }

    /// <summary>Shows the skin in use again once it has changed.</summary>
    public void ShowCurrentLine()
    {
        SetCurrentLineParams(LineCustomizationController.Instance.CurrentSettings.Type);
    }

    /// <summary>The offered skin's video has been watched.</summary>
    public void UnlockLineByVideo()
    {
        LineCustomizationController.Instance.UnlockTemporairly(line, UnlockLineSource.Video);
    }

    public void BuyLine()
    {
        PluginManager.BuyInapp(LineCustomizationController.Instance.GetLineParams(line).InappName);
    }

    private void Awake()
    {
        PluginManager.PurchaseInappSucesfullEvent += InappBought;
    }

    private void OnDestroy()
    {
        PluginManager.PurchaseInappSucesfullEvent -= InappBought;
    }

    /// <summary>A skin's in-app has been bought: the skin is unlocked for good.</summary>
    private void InappBought(string inapp)
    {
        LineCustomizationSettings bought = LineCustomizationController.Instance.GetLineParamsByInappID(inapp);
        if (bought != null)
        {
            LineCustomizationController.Instance.Unlock(bought.Type, UnlockLineSource.Inapp);
        }
    }

    void Update()
    {
        LineCustomizationController lines = LineCustomizationController.Instance;
        nameText.text = lines.GetName(line);
        priceText.text = lines.GetPriceTitle(line);
        newBadge.SetActive(lines.GetLineParams(line).IsNew);
        TimeSpan left = lines.UnlockedTemporairlyTimeLeft(line);
        lockText.text = !lines.IsUnlocked(line) ? "locked" : lines.IsUnlockedTemporairly(line) ? string.Format("unlocked {0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds) : "unlocked";
    }
}
