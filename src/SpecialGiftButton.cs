using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's button of the special event: it shows the player's special gems, and counts up the gems just
/// added.
/// </summary>
public class SpecialGiftButton : MonoBehaviour
{
    public Text gemsText;
    public Text addedGemsText;
    public float countingTime = 1f;

    public void ShowAddedGemsAnim(int lastIncreased, int added)
    {
        int gems = Monetyzation.SpecialGemsController.Instance.SpecialGems();
        addedGemsText.text = string.Format("+{0}", added);
        addedGemsText.gameObject.SetActive(true);
        DOTween.To(() => gems - lastIncreased, x => gemsText.text = x.ToString(), gems, countingTime)
            .OnComplete(() => addedGemsText.gameObject.SetActive(false));
    }
}
