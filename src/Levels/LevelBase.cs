using System;
using AssemblyCSharp;
using Levels.Level_TheLine;
using UnityEngine;

namespace Levels
{
    /// <summary>
    /// One level of the game: its in-app name, how far the current run has got, the special gems collected in it.
    /// </summary>
    public class LevelBase : MonoBehaviour
    {
        [Serializable]
        public class LevelPercentInfo
        {
            /// <summary>How far the current run has got, in percent of the level.</summary>
            public int ActualPercent;

            /// <summary>Whether the current run has beaten the level's best.</summary>
            public bool ReachedHighScore;
        }

        public static event Action<LevelBase> LevelReached100Event;

        public LevelInAppName LevelInAppName;

        public LevelPercentInfo PercentInfo = new LevelPercentInfo();

        /// <summary>Whether the current run has ended.</summary>
        public bool IsRunCompleted;

        public int SpecialGemsCollected;

        public string Name
        {
            get { return LevelInAppName.ToString(); }
        }

        public GameCharacter FirstHaracter()
        {
            return GetComponentInChildren<GameCharacter>(true);
        }
    }
}
