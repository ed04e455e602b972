using UnityEngine;

public interface ICachedInterstital {

	void CacheInterstital ();
	bool IsInterstitalCached ();
}
