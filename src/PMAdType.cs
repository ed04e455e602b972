/*
 * Ad kinds interstital, banner, interactive_icon and video, numbered 0 to 3.
 */
using UnityEngine;

public enum PMAdType {interstital, banner, interactive_icon, video}
