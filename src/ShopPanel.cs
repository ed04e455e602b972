using LineCustomization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop of the line's skins: shows the skin in use.
/// </summary>
public class ShopPanel : MonoBehaviour
{
    private static ShopPanel instance;

    public static ShopPanel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ShopPanel>();
            }
            return instance;
        }
    }

    public Text currentLineText;

    public void SetCurrentLineParams(LineCustomizationNames type)
    {
        currentLineText.text = LineCustomizationController.Instance.GetName(type);
    }
}
