using System.Collections.Generic;
using System.Xml;

/// <summary>Reads the top dictionary of an Apple plist into strings: &lt;true/&gt; and &lt;false/&gt; read as TRUE and FALSE.</summary>
public static class PlistSimpleReader
{
	public static Dictionary<string, string> LoadPlist(string text)
	{
		Dictionary<string, string> plist = new Dictionary<string, string>();
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(text);
		XmlNode dict = doc.DocumentElement.GetChild("dict");
		if (dict == null)
			return plist;
		string key = null;
		foreach (XmlNode node in dict.ChildNodes)
		{
			if (node.NodeType != XmlNodeType.Element)
				continue;
			if (node.Name == "key")
			{
				key = node.InnerText;
				continue;
			}
			if (key == null)
				continue;
			if (node.Name == "true" || node.Name == "false")
				plist[key] = node.Name.ToUpper();
			else
				plist[key] = node.InnerText;
			key = null;
		}
		return plist;
	}
}
