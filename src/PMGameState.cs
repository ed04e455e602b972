/*
 * Game phases: gameplay 0, main_menu 1, store 2 and loading 3.
 */
using UnityEngine;

public enum PMGameState {gameplay, main_menu, store, loading}
