using UnityEngine;

/// <summary>
/// Helpers for game objects.
/// </summary>
public static class GameObjectUtils
{
    /// <summary>Puts the object and all its children on the layer.</summary>
    public static void SetLayerRecursively(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            SetLayerRecursively(child.gameObject, layer);
        }
    }
}
