/*
 * Creative types are numbered 1 to 3. Frequency uses -1 for once_per_specified_time, then 1 to 3.
 */
using UnityEngine;

public enum PMCrossPromoCreativeType {fullscreen = 1, rect, banner}
public enum PMCrossPromoFrequention {once_per_specified_time = -1, everytime = 1, once_per_hour, once_per_day}
