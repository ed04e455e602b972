using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// The head of the line, which the player steers.
    /// </summary>
    public class Hero : MonoBehaviour
    {
    }
}
