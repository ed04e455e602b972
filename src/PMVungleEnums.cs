/*
 * A coroutine-stop delegate taking an int ID, and video availability states.
 */
using UnityEngine;


public delegate void StopAnimMasterCoroutine(int ID);


public enum PMVideoAvailability {instant, after_cache, impossible_to_verify}
