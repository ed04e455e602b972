using Events;
using LineCustomization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lucky box screen: a chest box that the player opens; it holds a skin of the line (see OpenBox).
/// </summary>
public class LuckyBoxPanel : MonoBehaviour
{
    private static LuckyBoxPanel instance;

    public static LuckyBoxPanel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LuckyBoxPanel>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public GameObject closedBox;
    public GameObject openedBox;
    public Text lineText;

    public void OpenChestBox(bool byVideo, int boxes, int videosWatched)
    {
        closedBox.SetActive(false);
        openedBox.SetActive(true);
        lineText.text = OpenBox();
        EventsSender.LuckyBoxUIReport(string.Format("Chest box opened ({0}, video {1})", boxes, videosWatched), byVideo);
    }

    /// <summary>
    /// Unlocks the first locked skin that a lucky box can give (a premium one for a while) and gives its name
    /// (empty when the box can give none).
    /// </summary>
    public static string OpenBox()
    {
        LineCustomizationController lines = LineCustomizationController.Instance;
        foreach (LineCustomizationSettings line in lines.LockedHeads)
        {
            if (line.AvailableFromLuckyBox && !lines.IsUnlocked(line.Type))
            {
                lines.Unlock(line.Type, UnlockLineSource.LuckyBox);
                return lines.GetName(line.Type);
            }
        }
        return string.Empty;
    }
}
