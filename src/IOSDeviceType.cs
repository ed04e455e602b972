/*
 * Coarse iOS device classes, numbered from iphone5 (0) to ipad3 (4).
 */
using UnityEngine;

public enum IOSDeviceType
{
	iphone5,
	iphone4,
	iphone3,
	ipad,
	ipad3,
}
