using System;
using Events;
using Monetyzation;
using UnityEngine;

/// <summary>
/// The game's pages on social networks (Facebook, or Weibo in China): opening one gives the player a reward
/// of coins once (DL_SocialReward_TYPE); the pages are DL_SocialUrl_TYPE.
/// </summary>
public class SocialButtonsController : MonoBehaviour
{
    public enum ApplicationType
    {
        FACEBOOK,
        WEIBO
    }

    private static SocialButtonsController instance;

    public static SocialButtonsController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SocialButtonsController>();
            }
            return instance;
        }
    }

    private const string rewardGivenDataName = "SocialRewardGiven_";
    private static readonly string[] defaultUrls = { "https://facebook.example/dancingline", "https://weibo.example/dancingline" };

    public event Action SocialButtonsInitedEvent;
    public event Action<ApplicationType, int> RewardAddedEvent;

    private void Start()
    {
        PluginManagerUtils.CallWhenReady(Init);
    }

    private void Init()
    {
        if (SocialButtonsInitedEvent != null)
        {
            SocialButtonsInitedEvent();
        }
    }

    public int GetRewardCount(ApplicationType type)
    {
        return PluginManagerUtils.GetKeyValue("DL_SocialReward_" + type, 100);
    }

    /// <summary>Whether the page still has its reward.</summary>
    public bool CanShowApp(ApplicationType type)
    {
        return GetRewardCount(type) > 0 && !UserDataManager.Instance.LoadBool(rewardGivenDataName + type, false);
    }

    public void OpenAppOrUrl(ApplicationType type)
    {
        string url = PluginManagerUtils.GetKeyValue("DL_SocialUrl_" + type, defaultUrls[(int)type]);
        if (type == ApplicationType.FACEBOOK)
        {
            PluginManager.FacebookLike(url);
        }
        else
        {
            Application.OpenURL(url);
        }

        if (CanShowApp(type))
        {
            int reward = GetRewardCount(type);
            UserDataManager.Instance.Save(rewardGivenDataName + type, true);
            CoinsController.Instance.IncreaseCoins(reward, EventsDataNames.CurrencyFields.ProduceSources.BySocialNetwork, true);
            if (RewardAddedEvent != null)
            {
                RewardAddedEvent(type, reward);
            }
        }
    }
}
