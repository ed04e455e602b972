/*
 * Two-way choice between real time and game time; RealTime is 0 and GameTime is 1.
 */
using UnityEngine;

namespace AnimationContainersPMGUI {
	public enum TimeMode { RealTime, GameTime };
}
