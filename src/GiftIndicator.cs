using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A gift's mark on the special gifts' progress bar: the gems it takes to reach it, shut or opened.
/// </summary>
public class GiftIndicator : MonoBehaviour
{
    public Text priceText;
    public GameObject closedContent;
    public GameObject openedContent;

    public void Init(int cumulativePrice, bool opened)
    {
        priceText.text = cumulativePrice.ToString();
        SetState(opened);
    }

    public void SetState(bool opened)
    {
        closedContent.SetActive(!opened);
        openedContent.SetActive(opened);
    }
}
