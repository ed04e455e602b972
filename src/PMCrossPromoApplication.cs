using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One app of a cross-promo campaign: its creatives (interstitials) and banners, each drawn with its
/// percentage chance, its priority and start, and how often it may be shown (the last display is kept in
/// PlayerPrefs PMCP_LAST_DISPLAY_&lt;appId&gt;).
/// </summary>
public class PMCrossPromoApplication
{
	public string appId;
	public int type;
	public int priority;
	public DateTime startTime;
	public PMCrossPromoFrequention frequency = PMCrossPromoFrequention.everytime;
	public int specifiedFrequenctionTime;
	public string trackingLink = string.Empty;
	public List<PMCrossPromoCreative> creatives = new List<PMCrossPromoCreative>();
	public List<PMCrossPromoCreative> banners = new List<PMCrossPromoCreative>();

	private DateTime lastDisplayTime = DateTime.MinValue;

	string LastDisplayKey { get { return "PMCP_LAST_DISPLAY_" + appId; } }

	public void RefreshLastDisplayTime()
	{
		long binary;
		lastDisplayTime = long.TryParse(PlayerPrefs.GetString(LastDisplayKey, string.Empty), out binary) ? DateTime.FromBinary(binary) : DateTime.MinValue;
	}

	public PMCrossPromoCreative GetCreative()
	{
		return Draw(creatives);
	}

	public PMCrossPromoCreative GetBanner()
	{
		return Draw(banners);
	}

	/// <summary>A creative of the list, each with its chance among the chances of all.</summary>
	static PMCrossPromoCreative Draw(List<PMCrossPromoCreative> list)
	{
		if (list.Count == 0)
			return null;
		float sum = 0f;
		for (int i = 0; i != list.Count; i++)
			sum += list[i].PercentageChance;
		float draw = UnityEngine.Random.value * sum;
		for (int i = 0; i != list.Count; i++)
		{
			draw -= list[i].PercentageChance;
			if (draw <= 0f)
				return list[i];
		}
		return list[list.Count - 1];
	}

	public bool IsAnyInterstital()
	{
		return creatives.Count > 0;
	}

	public bool IsAnyBanner()
	{
		return banners.Count > 0;
	}

	public bool CanBeDisplayed()
	{
		TimeSpan since = DateTime.Now - lastDisplayTime;
		switch (frequency)
		{
			case PMCrossPromoFrequention.once_per_hour: return since.TotalHours >= 1;
			case PMCrossPromoFrequention.once_per_day: return since.TotalDays >= 1;
			case PMCrossPromoFrequention.once_per_specified_time: return since.TotalMinutes >= specifiedFrequenctionTime;
			default: return true;
		}
	}

	public void WasDisplayed()
	{
		lastDisplayTime = DateTime.Now;
		PlayerPrefs.SetString(LastDisplayKey, lastDisplayTime.ToBinary().ToString());
	}
}
