using UnityEngine;

/// <summary>The maker's tracking links: a link is opened in the background, without leaving the game.</summary>
public static class PMTrackerBinding
{
	public static void PMTryOpenUrl(string url)
	{
		if (BRANODEX.Utils.PMLogger.DEBUG)
			BRANODEX.Utils.PMLogger.Log("{PM} tracking " + url);
		new WWW(url);
	}
}
