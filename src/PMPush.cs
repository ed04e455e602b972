/*
 * Value record for one push: text, additional data, a when string and the isAMPWF flag.
 */
using UnityEngine;

public struct PMPush
{
    public string text;
    public string additionalData;
	public string when;
	public bool isAMPWF;
}
