using Levels;
using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// The game's levels (its children) and the one being played: the level picked in the levels' list.
    /// </summary>
    public class LevelsController : MonoBehaviour
    {
        private static LevelsController instance;

        public static LevelsController INSTANCE
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<LevelsController>();
                }
                return instance;
            }
        }

        public LevelBase[] Levels
        {
            get { return GetComponentsInChildren<LevelBase>(true); }
        }

        public LevelBase CurrentLevel
        {
            get { return LevelsButtonsController.Instance.CurrentFocusedLevel; }
        }
    }
}
