/// <summary>
/// Ad size
/// </summary>
public enum MdotMBanner
{
	/// <summary>
	/// Implicit values 0 to 6; the numbers in the names are sizes, not values.
	/// </summary>
	Size_300x50,
	Size_320x50,		//iPhone
	Size_300x250,
	Size_320x480,
	Size_480x320,
    Size_468x60,        //android
    Size_728x90         //android
}
