using System.Collections.Generic;

/// <summary>
/// An ad sequence from the remote config: entries separated by ';' (";AdMob;CB(location=Default);"),
/// given out in turn and over again from the start.
/// </summary>
public class AdSequenceReader {
	public static ICollection<string> usedTags = new HashSet<string>();

	private List<Ad> ads = new List<Ad>();
	private int next;

	public void LoadAdSequence (string sequence) {
		ads.Clear();
		next = 0;
		string[] entries = sequence.Split(';');
		for (int i = 0; i != entries.Length; i++) {
			if (entries[i].Trim().Length == 0)
				continue;
			Ad ad = Ad.Parse(entries[i]);
			ads.Add(ad);
			usedTags.Add(ad.Name);
			if (ad.Alternative != null) {
				for (int j = 0; j != ad.Alternative.Length; j++)
					usedTags.Add(ad.Alternative[j]);
			}
		}
	}

	public int Count { get { return ads.Count; } }

	public Ad this[int index] { get { return ads[index]; } }

	public Ad PeekNextAd () {
		return ads.Count == 0 ? null : ads[next];
	}

	public Ad GetNextAd () {
		if (ads.Count == 0)
			return null;
		Ad ad = ads[next];
		next = (next + 1) % ads.Count;
		return ad;
	}

	/// <summary>Puts the entries in order of priority (1 before 2, keeping the config's order within one) and starts again from the first.</summary>
	public void SortByPriorities () {
		List<Ad> sorted = new List<Ad>(ads);
		sorted.Sort((a, b) => a.Priority != b.Priority ? a.Priority.CompareTo(b.Priority) : ads.IndexOf(a).CompareTo(ads.IndexOf(b)));
		ads = sorted;
		next = 0;
	}
}
