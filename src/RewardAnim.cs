using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A "+N" that rises from where a reward was won and fades away.
/// </summary>
public abstract class RewardAnim<T> : MonoBehaviour where T : RewardAnim<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    public Text amountText;
    public float riseHeight = 100f;
    public float duration = 1f;

    public void ShowAnim(Vector3 position, int amount)
    {
        Transform text = amountText.transform;
        text.DOKill();
        amountText.text = string.Format("+{0}", amount);
        text.position = position;
        text.gameObject.SetActive(true);
        text.DOLocalMove(text.localPosition + Vector3.up * riseHeight, duration).OnComplete(() => text.gameObject.SetActive(false));
    }
}
