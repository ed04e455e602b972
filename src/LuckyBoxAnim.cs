using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A lucky box won outside the lucky box screen, popping up for a moment with the skin that it held.
/// </summary>
public class LuckyBoxAnim : MonoBehaviour
{
    private static LuckyBoxAnim instance;

    public static LuckyBoxAnim Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LuckyBoxAnim>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public CoreUi.UiAnimation box;
    public Text videosText;
    public Text lineText;
    public float showTime = 1.5f;

    public void ShowAnim(bool byVideo, int videosWatched)
    {
        videosText.text = videosWatched.ToString();
        lineText.text = LuckyBoxPanel.OpenBox();
        box.ShowNow();
        box.Hide(showTime);
    }
}
