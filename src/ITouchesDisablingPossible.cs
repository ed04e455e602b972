/*
 * Two events through which an implementer signals that touches are enabled or disabled.
 */
using UnityEngine;

public interface ITouchesDisablingPossible {

	event AdAction TouchesEnableEvent;
	event AdAction TouchesDisableEvent;

}
