using UnityEngine;

/// <summary>The maker's own banner and bubbles, when the scene holds them.</summary>
public class ValvitixBanner : MonoBehaviour
{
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
}
