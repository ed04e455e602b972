using UnityEngine;

public enum VungleAdOrientation
{
	AutoRotate = 0,		// portrait or landscape
	MatchVideo = 1		// based on video orientation
}

public enum VungleGender
{
    /// <summary>
    /// None is -1, so Male and Female get 0 and 1 implicitly.
    /// </summary>
    None = -1,
	Male,
	Female
}
