using System.Collections.Generic;
using BRANODEX.Utils;

/// <summary>
/// The maker's "more games" apps and cross-promotion banners from the interactive icons list: an app with its
/// priority, its name and text and its percent rate, a banner with its order and percent rate.
/// </summary>
public static class PMMGAppList
{
	private static List<MGApp> apps = new List<MGApp>();
	private static List<string> banners = new List<string>();

	public static void ClearMGAppList()
	{
		apps.Clear();
		banners.Clear();
	}

	public static void AddMGBanner(string appId, int order, float percent)
	{
		banners.Add(appId);
		if (PMLogger.DEBUG)
			PMLogger.Log("{PM} more games banner " + appId + " order=" + order + " percent=" + percent);
	}

	public static void AddMGApp(string appId, int priority, string name, string text, float percent)
	{
		apps.Add(new MGApp(appId, name, text));
		if (PMLogger.DEBUG)
			PMLogger.Log("{PM} more games app " + appId + " (" + name + ": " + text + ") priority=" + priority + " percent=" + percent);
	}
}
