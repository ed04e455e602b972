/*
 * Enums naming levels, environment colors, and whether an animation end value is ADD or NEW.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public enum LevelInAppName
    {
        Intro,
        Seasons,
        Storm,
        Desert,
        Chaos,
        Autumn,
        ComingSoon,
        Piano,
        Plains,
        TEMP,
        Crystal,
        Cathedral,
        Morning,
        EarthDay,
        WinterHouseRemix,
        PianoRemix,
        Mountains,
        China,
        Pirates,
        PlainsRemix,
        Faded,
        Beginning,
        Haloween,
        AllAboutUs,
        Maze,
        Africa,
        ChristmasEve,
        Valentines,
        StormRemix,
        West,
		Faded8bit,
		Spring,
		Heaven,
        /// <summary>
        /// LENGTH follows the last level, so its value, 33, equals the number of levels before it.
        /// New levels must go above it to keep that true.
        /// </summary>
        LENGTH}

    public enum EnvColors
    {
        ORANGE,
        STORM_EVOLUTION,
        STORM_EVOLUTION_1,
        STORM_EVOLUTION_2,
    }

    public enum AnimationEndValueType
    {
        ADD,
        NEW
    }  
}
