using System;
using System.Collections.Generic;

public partial class NotificationWithQuotes
{
	/// <summary>The days of a list like "mon,wed,fri"; unknown names are left out.</summary>
	static DayOfWeek[] SetDays(string days)
	{
		List<DayOfWeek> result = new List<DayOfWeek>();
		string[] names = days.Split(',');
		for (int i = 0; i != names.Length; i++)
		{
			DayOfWeek day;
			if (TryStringToDayOfWeek(names[i].Trim().ToLower(), out day))
				result.Add(day);
		}
		return result.ToArray();
	}
}
