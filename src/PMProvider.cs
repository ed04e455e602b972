public class PMProvider {
	public string tag;
	public string providerName;
	public string className;
	public PMProviderPriority priority;
	public PMProviderType type;
	public string[] keys;
	public string[] alternativeTag;

	public bool HaveAllFields () {
		return !string.IsNullOrEmpty(tag) && !string.IsNullOrEmpty(providerName) && !string.IsNullOrEmpty(className)
			&& keys != null && alternativeTag != null;
	}
}
