using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A count of something the player owns (coins, hearts, revivals, gems), kept in the player's data and shown by
/// its counter text.
/// </summary>
public abstract class SavedCounter : MonoBehaviour
{
    public Text countText;

    protected abstract string DataName { get; }

    protected int Count
    {
        get { return UserDataManager.Instance.LoadInt(DataName, 0); }
        set
        {
            UserDataManager.Instance.Save(DataName, value);
            RefreshView();
        }
    }

    protected virtual void Start()
    {
        RefreshView();
    }

    private void RefreshView()
    {
        if (countText)
        {
            countText.text = Count.ToString("N0");
        }
    }
}
