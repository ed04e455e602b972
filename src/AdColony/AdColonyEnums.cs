/*
 * Value enums in the AdColony namespace for user metadata (education, gender, marital status), ad
 * orientation, zone type, in-app purchase engagement, and publisher-service notification and
 * status codes. Every member has an explicit number, so reordering members does not change the
 * meaning of a stored or passed integer.
 */
using System;

namespace AdColony
{
	public enum AdMetadataEducationLevelType
	{
		Unknown = 0,
		GradeSchool = 1,
		SomeHighSchool = 2,
		HighSchool = 3,
		SomeCollege = 4,
		AssociateDegree = 5,
		BachelorDegree = 6,
		GraduateDegree = 7
	}

	public enum AdMetadataGenderType
	{
		Unknown = 0,
		Male = 1,
		Female = 2
	}

	public enum AdMetadataMaritalStatusType
	{
		Unknown = 0,
		Single = 1,
		Married = 2
	}

	public enum AdOrientationType
	{
		AdColonyOrientationPortrait = 0,
		AdColonyOrientationLandscape = 1,
		AdColonyOrientationAll = 2
	}

	public enum AdZoneType
	{
		AdColonyZoneTypeInterstitial = 0,
		AdColonyZoneTypeBanner = 1,
		AdColonyZoneTypeNative = 2
	}

	public enum AdsIAPEngagementType
	{
		AdColonyIAPEngagementEndCard = 0,
		AdColonyIAPEngagementOverlay = 1
	}

	[Flags]
	public enum PubServicesNotificationType
	{
		None = 0,
		Toast = 1,
		Modal = 2
	}

	/// <summary>
	/// Flags with distinct bits, so values combine. For example, Badge | Alert is 5, and None (0)
	/// means no bit is set.
	/// </summary>
	[Flags]
	public enum PubServicesPushNotificationType
	{
		None = 0,
		Badge = 1,
		Sound = 2,
		Alert = 4
	}

	public enum PubServicesStatusType
	{
		Unknown = 0,
		Unavailable = 1,
		Connecting = 2,
		Available = 3,
		Invisible = 4,
		Maintenance = 5,
		Disabled = 6,
		Banned = 7
	}
}
