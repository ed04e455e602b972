using UnityEngine;

/// <summary>
/// One set of colours for a level's world.
/// </summary>
public class ColorSetEditor : MonoBehaviour
{
    public Color BackgroundColor = Color.black;
}
