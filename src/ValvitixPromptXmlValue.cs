using System.Collections.Generic;
using System.Xml;

/// <summary>
/// A Valvitix (own cross-promotion) prompt variant from the remote config:
/// &lt;valvitix_prompt key="VALVITIX_PROMPT_DEFAULT" enabled="true" frequency="3"&gt;&lt;prompt appid title text useIcon iconUrl/&gt;...&lt;/valvitix_prompt&gt;.
/// Apps that are installed are skipped; a prompt that is not asked for now shows every frequency-th time.
/// </summary>
public class ValvitixPromptXmlValue : PMXmlValue {
	private List<SinglePrompt> prompts = new List<SinglePrompt>();
	private bool enabled = true;
	private int frequency = 1;
	private int next;
	private int calls;

	public override void Parse (XmlNode node) {
		type = PMXmlValueType.valvitix_prompt;
		string aux = node.GetAttribute("enabled");
		enabled = aux == null || aux.ToUpper() != "FALSE";
		aux = node.GetAttribute("frequency");
		if (aux == null || !int.TryParse(aux, out frequency) || frequency < 1)
			frequency = 1;
		foreach (XmlNode prompt in node.ChildNodes) {
			if (prompt.Name != "prompt")
				continue;
			SinglePrompt sp = new SinglePrompt();
			sp.Appid = prompt.GetAttribute("appid");
			sp.Title = prompt.GetAttribute("title");
			sp.Text = prompt.GetAttribute("text");
			sp.UseIcon = prompt.GetAttribute("useIcon") != null && prompt.GetAttribute("useIcon").ToUpper() == "TRUE";
			sp.IconUrl = prompt.GetAttribute("iconUrl");
			prompts.Add(sp);
		}
	}

	public bool Enabled { get { return enabled; } }

	public SinglePrompt GetNextPrompt () {
		for (int i = 0; i != prompts.Count; i++) {
			SinglePrompt sp = prompts[next];
			next = (next + 1) % prompts.Count;
			if (!PluginManager.AppIsInstalled(sp.Appid) && (sp.BundleName == null || !PlistAndAppVerReader.HasAppInstalled(sp.BundleName)))
				return sp;
		}
		return null;
	}

	public bool TryGetNextPrompt (out SinglePrompt sp) {
		sp = null;
		calls++;
		if (calls < frequency)
			return false;
		calls = 0;
		sp = GetNextPrompt();
		return sp != null;
	}

	public List<string> GetAppidList () {
		List<string> appids = new List<string>();
		for (int i = 0; i != prompts.Count; i++)
			appids.Add(prompts[i].Appid);
		return appids;
	}

	public void UpdatePromptsIconUrl (Dictionary<string, string> urls) {
		for (int i = 0; i != prompts.Count; i++) {
			if (urls.ContainsKey(prompts[i].Appid) && string.IsNullOrEmpty(prompts[i].IconUrl))
				prompts[i].IconUrl = urls[prompts[i].Appid];
		}
	}

	public void UpdatePromptsBundleName (Dictionary<string, string> bundleNames) {
		for (int i = 0; i != prompts.Count; i++) {
			if (bundleNames.ContainsKey(prompts[i].Appid))
				prompts[i].BundleName = bundleNames[prompts[i].Appid];
		}
	}
}
