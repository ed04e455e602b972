using System.Globalization;

/// <summary>
/// One entry of an ad sequence: the tag of the provider that shows it and the rules of its showing.
/// In a sequence string it reads TAG or TAG(location=L,percentage=0.5,limit=3,priority=1,alternative=A/B,moregames,forever).
/// </summary>
public class Ad {
	private string name;
	private string location = string.Empty;
	private float percentage;
	private int limit;
	private int priority;
	private int showedCount;
	private bool alwaysMoreGames;
	private bool forever;
	private bool isActive = true;
	private string[] alternative;

	public Ad (string name) {
		this.name = name;
	}

	public static Ad Parse (string entry) {
		entry = entry.Trim();
		int open = entry.IndexOf('(');
		Ad ad = new Ad(open < 0 ? entry : entry.Substring(0, open).Trim());
		if (open < 0)
			return ad;
		string[] options = entry.Substring(open + 1).TrimEnd(')').Split(',');
		for (int i = 0; i != options.Length; i++) {
			string[] option = options[i].Split('=');
			string key = option[0].Trim().ToLower();
			string value = option.Length > 1 ? option[1].Trim() : string.Empty;
			switch (key) {
				case "location": ad.location = value; break;
				case "percentage": float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out ad.percentage); break;
				case "limit": int.TryParse(value, out ad.limit); break;
				case "priority": int.TryParse(value, out ad.priority); break;
				case "alternative": ad.alternative = value.Split('/'); break;
				case "moregames": ad.alwaysMoreGames = true; break;
				case "forever": ad.forever = true; break;
			}
		}
		return ad;
	}

	public string Name { get { return name; } }
	public string Location { get { return location; } }
	public float Percentage { get { return percentage; } }
	public bool AlwaysMoreGames { get { return alwaysMoreGames; } }
	public string[] Alternative { get { return alternative; } }
	public bool Forever { get { return forever; } }
	public int Priority { get { return priority; } }
	public bool IsActive { get { return isActive; } }

	public void AdShowed () {
		showedCount++;
		isActive = true;
	}

	public bool LimitReached () {
		return limit > 0 && showedCount >= limit;
	}

	public void Clear () {
		isActive = false;
	}

	public override string ToString () {
		return name + (string.IsNullOrEmpty(location) ? string.Empty : " location=" + location)
			+ (percentage > 0 ? " percentage=" + percentage : string.Empty)
			+ (limit > 0 ? " showed=" + showedCount + "/" + limit : string.Empty);
	}
}
