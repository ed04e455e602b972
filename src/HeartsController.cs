using UnityEngine;

/// <summary>
/// The player's hearts, which rescue a run.
/// </summary>
public class HeartsController : SavedCounter
{
    private static HeartsController instance;

    public static HeartsController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<HeartsController>();
            }
            return instance;
        }
    }

    protected override string DataName
    {
        get { return "hearts"; }
    }


    public int HeartsForVideo
    {
        get { return PluginManagerUtils.GetKeyValue("DL_HeartsForVideo", 1); }
    }

    public void AddHearts(int hearts)
    {
        Count += hearts;
    }
}
