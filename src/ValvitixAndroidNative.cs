using UnityEngine;

/// <summary>The maker's native Android plugin: sharing to WhatsApp.</summary>
public class ValvitixAndroidNative
{
	private static ValvitixAndroidNative instance;

	public static ValvitixAndroidNative Instance
	{
		get
		{
			if (instance == null)
				instance = new ValvitixAndroidNative();
			return instance;
		}
	}

	public void ShareWithWhatsApp(string message)
	{
		new AndroidJavaClass("com.tes.aidemandroidnative.Utils").CallStatic("ShareWithWhatsApp", message);
	}
}
