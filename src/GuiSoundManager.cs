using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum GuiSoundType
{
    BubbleFill,
    BubbleDrop
}

/// <summary>
/// The sounds of the game's screens, one audio source each (in GuiSoundType's order).
/// </summary>
public class GuiSoundManager : MonoBehaviour
{
    private static GuiSoundManager instance;

    public static GuiSoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GuiSoundManager>();
            }
            return instance;
        }
    }

    public AudioSource[] sources = new AudioSource[0];

    private Dictionary<GuiSoundType, Coroutine> fades = new Dictionary<GuiSoundType, Coroutine>();

    public void PlaySound(GuiSoundType type, int volumePercent = 100, float pitch = 1f, bool loop = false)
    {
        AudioSource source = sources[(int)type];
        Coroutine fade;
        if (fades.TryGetValue(type, out fade))
        {
            StopCoroutine(fade);
        }
        source.volume = volumePercent / 100f;
        source.pitch = pitch;
        source.loop = loop;
        source.Play();
    }

    public void StopSound(GuiSoundType type, float fadeTime)
    {
        fades[type] = StartCoroutine(FadeOut(sources[(int)type], fadeTime));
    }

    private IEnumerator FadeOut(AudioSource source, float fadeTime)
    {
        float startVolume = source.volume;
        for (float time = 0f; time < fadeTime; time += Time.unscaledDeltaTime)
        {
            source.volume = startVolume * (1f - time / fadeTime);
            yield return null;
        }
        source.Stop();
        source.volume = startVolume;
    }
}
