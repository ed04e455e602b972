using UnityEngine;

/// <summary>
/// The panel at the end of a run: its rewards come up after a delay (once the share animation has played).
/// </summary>
public class EndingPanel : MonoBehaviour
{
    private static EndingPanel instance;

    public static EndingPanel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<EndingPanel>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public GameObject rewardsContent;

    public void RefreshRewards(float delay)
    {
        rewardsContent.SetActive(false);
        CancelInvoke("ShowRewards");
        Invoke("ShowRewards", delay);
    }

    private void ShowRewards()
    {
        rewardsContent.SetActive(true);
    }
}
