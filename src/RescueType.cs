/*
 * Rescue options HEART, VIDEO, COINS and HEART_INFINITE, with NONE last.
 */
using UnityEngine;

public enum RescueType
{
    HEART,
    VIDEO,
    COINS,
    HEART_INFINITE,
    NONE
}
