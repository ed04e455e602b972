using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Puts a copy of a prefab under itself when it is wanted (as its first child) and takes it away when it is not.
/// </summary>
public class PrefabLoader : MonoBehaviour
{
    public GameObject Prefab;

    private GameObject loaded;

    public void Load(UnityAction onLoaded)
    {
        if (loaded == null)
        {
            loaded = Instantiate(Prefab, transform);
            loaded.transform.SetAsFirstSibling();
        }
        if (onLoaded != null)
        {
            onLoaded();
        }
    }

    public void Unload()
    {
        if (loaded != null)
        {
            Destroy(loaded);
            loaded = null;
        }
    }
}
