using AssemblyCSharp;
using UnityEngine;

namespace Levels.Level_TheLine
{
    /// <summary>
    /// The player's character in a level: the hero that draws the line.
    /// </summary>
    public class GameCharacter : MonoBehaviour
    {
        public Hero HeroObject;
    }
}
