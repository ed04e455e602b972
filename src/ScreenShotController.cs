using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Takes the picture that the player shares: the screen at the end of the frame, or the level's own picture
/// when one is given. It is saved as the screenshot and as the picture for Facebook.
/// </summary>
public class ScreenShotController : MonoBehaviour
{
    private static ScreenShotController instance;

    public static ScreenShotController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ScreenShotController>();
            }
            return instance;
        }
    }

    private Texture2D screenshot;

    public void TakeScreenShot(string path, string facebookPath, ColorSetEditor colorSet, Texture2D levelTexture, Action<Texture2D, Texture2D> onCompleted, Action onFailed)
    {
        StartCoroutine(TakeScreenShotCor(path, facebookPath, levelTexture, onCompleted, onFailed));
    }

    private IEnumerator TakeScreenShotCor(string path, string facebookPath, Texture2D levelTexture, Action<Texture2D, Texture2D> onCompleted, Action onFailed)
    {
        yield return new WaitForEndOfFrame();

        ClearScreenshotTextures();
        if (levelTexture != null)
        {
            screenshot = levelTexture;
        }
        else
        {
            screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            screenshot.Apply();
        }

        try
        {
            byte[] picture = screenshot.EncodeToPNG();
            File.WriteAllBytes(path, picture);
            File.WriteAllBytes(facebookPath, picture);
        }
        catch (Exception e)
        {
            Debug.LogError("Screenshot not saved: " + e.Message);
            onFailed();
            yield break;
        }

        onCompleted(screenshot, screenshot);
    }

    public void ClearScreenshotTextures()
    {
        if (screenshot != null)
        {
            Destroy(screenshot);
            screenshot = null;
        }
    }
}
