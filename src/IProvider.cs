/*
 * Base provider contract: a settable enable flag, setup with a parent Transform and id strings,
 * and one background event.
 */
using UnityEngine;

public interface IProvider {

	bool IsProviderEnable { get; set;}
	void Initialize (Transform parent, string[] ids);
	event AdAction FalseBackFromBackgroundEvent;
}
