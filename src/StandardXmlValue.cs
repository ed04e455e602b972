using System.Xml;

public class StandardXmlValue : PMXmlValue {
	private string value;

	public StandardXmlValue () : this(string.Empty) {}
	public StandardXmlValue (string value) {
		type = PMXmlValueType.standard;
		this.value = value;
	}

	public override void Parse (XmlNode node) {
		type = node.Name == "sequence" ? PMXmlValueType.sequence : PMXmlValueType.standard;
		value = node.InnerText;
	}

	public override string ToString () {
		return value;
	}
}
