/// <summary>One app that a Valvitix prompt promotes.</summary>
public class SinglePrompt {
	public string Appid;
	public string Title;
	public string Text;
	public bool UseIcon;
	public string IconUrl;
	public string BundleName;
}
