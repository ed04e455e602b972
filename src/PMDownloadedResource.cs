/*
 * Value record for one download: resource kind, tag, URL and try count.
 */
using UnityEngine;

public struct PMDownloadedResource {

	public PMNResourceType type;
	public string tag;
	public string url;
	public int tryCount;

}
