/*
 * Value pair holding a Facebook user's id and name strings.
 */
using UnityEngine;

public struct PMFacebookInfo {

	public string id;
	public string name;

}
