using System.Xml;

public static class XmlNodeExtensions {

	public static XmlNode GetChild (this XmlNode node, string name) {
		foreach (XmlNode child in node.ChildNodes) {
			if (child.Name == name)
				return child;
		}
		return null;
	}

	public static string GetAttribute (this XmlNode node, string name) {
		if (node.Attributes == null || node.Attributes[name] == null)
			return null;
		return node.Attributes[name].Value;
	}
}
