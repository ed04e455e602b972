/*
 * Shared enums and delegate types for the plugin manager. They cover the choice of XML config file
 * and its load results, resource-loaded notices, push payloads of one, two or three strings, and
 * device models. XmlLoadDelegate receives the parsed dictionary of string keys to PMXmlValue,
 * while XmlLoadFailDelegate receives only the path.
 */
using UnityEngine;

public enum XMLFile {iospluginmanager, androidpluginmanager, amazonpluginmanager};

public delegate void XmlLoadDelegate(System.Collections.Generic.Dictionary<string,PMXmlValue> xmlParams);
public delegate void XmlLoadFailDelegate(string xmlPath);



public delegate void ResourceLoaded (PMResourceType type, string tag);
public enum PMResourceType {bubbles, resources}


public delegate void PushNotifications (string value);
public delegate void PushNotificationsDouble (string value1, string value2);
public delegate void PushNotificationsParams (string value, string additionalData, string type);

public enum PMDeviceType {
	Unknown,
	iPhone1G,
	iPhone3G,
	iPhone3GS,
	iPhone4,
	iPhone4S,
	iPhone5,
	iPhone5C,
	iPhone5S,
	iPhone6,
	iPhone6Plus,
	iPhone6S,
	iPhone6SPlus,
	iPhoneSE,
	iPodTouch1,
	iPodTouch2,
	iPodTouch3,
	iPodTouch4,
	iPodTouch5,
	iPodTouch6,
	iPad1,
	iPad2,
	iPad3,
	iPad4,
	iPadAir,
	iPadAir2,
	iPadMini,
	iPadMiniRetina,
	iPadMiniRetina2,
	iPadMiniRetina3,
	iPadPro,
    appleTV4,
}

public enum PMAndroidDeviceType {
	/// <summary>
	/// Only Unknown (0) is defined, so any other Android device value has no name.
	/// </summary>
	Unknown = 0,
}
