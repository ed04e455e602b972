/*
 * Text-to-speech queue modes: Flush is 0 and Add is 1.
 */
using UnityEngine;


public enum TTSQueueMode
{
	Flush,
	Add
}
