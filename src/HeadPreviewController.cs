using BRANODEX.Utils;
using LineCustomization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Films a line's head with the preview camera into a picture of the screens.
/// </summary>
public class HeadPreviewController : MonoBehaviour
{
    private static HeadPreviewController instance;

    public static HeadPreviewController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<HeadPreviewController>();
            }
            return instance;
        }
    }

    public Camera previewCamera;
    public int textureSize = 512;

    private RawImage target;

    public void StartPreview(LineCustomizationNames line, RawImage image)
    {
        if (PMLogger.DEBUG) PMLogger.Log("Head preview of " + line);
        if (previewCamera.targetTexture == null)
        {
            previewCamera.targetTexture = new RenderTexture(textureSize, textureSize, 16);
        }
        previewCamera.enabled = true;
        image.texture = previewCamera.targetTexture;
        target = image;
    }

    public void StopPreview()
    {
        previewCamera.enabled = false;
        if (target)
        {
            target.texture = null;
            target = null;
        }
    }
}
