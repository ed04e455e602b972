using System.Xml;

public abstract class PMXmlValue {
	protected PMXmlValueType type;

	public PMXmlValueType Type {
		get { return type; }
	}

	public abstract void Parse (XmlNode node);
}
