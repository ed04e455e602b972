using UnityEngine;

/// <summary>
/// The player's instant revivals, which bring a run back at once.
/// </summary>
public class InstantRevivalController : SavedCounter
{
    private static InstantRevivalController instance;

    public static InstantRevivalController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<InstantRevivalController>();
            }
            return instance;
        }
    }

    protected override string DataName
    {
        get { return "instantRevivals"; }
    }


    public int InstantRevivalForVideo
    {
        get { return PluginManagerUtils.GetKeyValue("DL_InstantRevivalForVideo", 1); }
    }

    public void AddInstantRevive(int revivals)
    {
        Count += revivals;
    }
}
