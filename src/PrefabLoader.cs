using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Puts a copy of a prefab under itself when it is wanted (as its first child, made in the next frame, so that
/// loading it is spread over frames) and takes it away when it is not.
/// </summary>
public class PrefabLoader : MonoBehaviour
{
    public GameObject Prefab;

    private GameObject loaded;

    public void Load(UnityAction onLoaded)
    {
        StopAllCoroutines();
        StartCoroutine(LoadCoroutine(onLoaded));
    }

    private IEnumerator LoadCoroutine(UnityAction onLoaded)
    {
        yield return null;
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
        StopAllCoroutines();
        if (loaded != null)
        {
            Destroy(loaded);
            loaded = null;
        }
    }
}
