using Events;
using UnityEngine;

/// <summary>
/// The lucky box screen: a chest box that the player opens.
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

    public void OpenChestBox(bool byVideo, int boxes, int videosWatched)
    {
        closedBox.SetActive(false);
        openedBox.SetActive(true);
        EventsSender.LuckyBoxUIReport(string.Format("Chest box opened ({0}, video {1})", boxes, videosWatched), byVideo);
    }
}
