using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The page over the game while something loads, its background in a given colour or its own.
/// </summary>
public class LoadingPage : MonoBehaviour
{
    private static LoadingPage instance;

    public static LoadingPage Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LoadingPage>();
            }
            return instance;
        }
    }

    public GameObject content;
    public Image background;

    private Color defaultColor;

    private void Awake()
    {
        defaultColor = background.color;
    }

    public void Show()
    {
        Show(defaultColor);
    }

    public void Show(Color color)
    {
        background.color = color;
        content.SetActive(true);
    }

    public void Hide()
    {
        content.SetActive(false);
    }
}
