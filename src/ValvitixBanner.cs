using UnityEngine;

/// <summary>
/// The maker's own banner and bubbles, when the scene holds them: the cross-promotion interstitial (full
/// screen) and banner (small banner), the Valvitix prompt (pop-up), a row of interactive icons in a rect of
/// the screen, and the bubbles. A sequence string (one for the main menu, the more screen and the background)
/// says which of them shows at each of its places' calls, one digit a call, in turn: 1 full screen, 2 small
/// banner, 3 pop-up, 4 bubbles, any other digit nothing.
/// </summary>
public class ValvitixBanner : MonoBehaviour
{
	public enum SEQ_TYPE {MAIN_MENU, MORE_SCREEN, BACKGROUND}

	private static ValvitixBanner instance;

	public static ValvitixBanner Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<ValvitixBanner>();
			return instance;
		}
	}

	public BubblesManager bubbleManager;
	public GameObject dimness;

	public string mainMenuSeqString = string.Empty;
	public string moreScreenSeqString = string.Empty;
	public string backgroundSeqString = string.Empty;

	private string[] sequences = new string[3];
	private int[] sequenceSteps = new int[3];

	/// <summary>Dims the game behind the bubbles.</summary>
	public void LightsOff()
	{
		if (dimness != null)
			dimness.SetActive(true);
	}

	public void LightsOn()
	{
		if (dimness != null)
			dimness.SetActive(false);
	}

	public void ShowFullScreen()
	{
		if (PMCrossPromoMechanism.ExistsInstance)
			PMCrossPromoMechanism.Instance.ShowInterstital("DEFAULT");
	}

	public void ShowSmallBanner()
	{
		if (PMCrossPromoMechanism.ExistsInstance)
			PMCrossPromoMechanism.Instance.ShowBanner("DEFAULT");
	}

	public void ShowPopUp()
	{
		PluginManager.ShowValvitixPrompt(true);
	}

	/// <summary>Interactive icons as high as the rect, side by side in it (GUI pixels: x, y from the top left).</summary>
	public void ShowSmallBannerWithSpecificPosition(float x, float y, float width, float height)
	{
		for (int i = 0; i < (int)(width / height); i++)
			PluginManager.RegisterInteractiveIconPlace((int)(x + height * (i + 0.5f)), (int)(Screen.height - y - height * 0.5f), (int)height);
	}

	/// <summary>Takes the sequence strings anew, each from its start.</summary>
	public void UpdateSequences()
	{
		sequences[(int)SEQ_TYPE.MAIN_MENU] = mainMenuSeqString;
		sequences[(int)SEQ_TYPE.MORE_SCREEN] = moreScreenSeqString;
		sequences[(int)SEQ_TYPE.BACKGROUND] = backgroundSeqString;
		sequenceSteps = new int[3];
	}

	public void SeqAction(SEQ_TYPE type)
	{
		string sequence = sequences[(int)type];
		if (string.IsNullOrEmpty(sequence))
			return;
		char step = sequence[sequenceSteps[(int)type] % sequence.Length];
		sequenceSteps[(int)type]++;
		switch (step)
		{
			case '1': ShowFullScreen(); break;
			case '2': ShowSmallBanner(); break;
			case '3': ShowPopUp(); break;
			case '4': PluginManager.ShowInteractiveAd(); break;
		}
	}
}
