/*
 * Shows an App Store cross-promo popup. Initialize starts a coroutine that looks up each app id on
 * the iTunes lookup service one at a time and caches its artworkUrl60 value and the last segment
 * of its bundle id. ShowPopup uses PluginManager's native popup unless an icon URL is cached and
 * the PROMPT_POPUP_ICONS_ON remote parameter is TRUE. The custom popup, started through
 * StartNativeIOS7Popup, downloads the icon texture and raises DisableAllTouchesEvent. OnGUI draws
 * it once the texture arrives, and a button click or a failed download raises
 * EnableAllTouchesEvent again.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using BRANODEX.Utils;

public class IOSPopupWithIcon : MonoBehaviour, IPopupWithIcon
{
    /// <summary>
    /// Filled by TryGetIcon: maps an app id to its artwork URL, or to null when the lookup request
    /// failed.
    /// </summary>
    Dictionary<string, string> iconsUrl; //OS does not have proper Bridge
    /// <summary>
    /// Maps an app id to the last dot segment of its bundle id. IsAppInstalled returns false for
    /// any id that is missing here.
    /// </summary>
    Dictionary<string, string> productNames; //OS does not have proper Bridge
    /// <summary>
    /// Counts icon lookups in flight. DownloadAllIcons waits for it to reach zero before starting
    /// the next lookup.
    /// </summary>
    int iconSemafor = 0;

    /// <summary>
    /// Set while the custom popup is pending or shown. OnGUI draws only when this is true and
    /// iconTex has loaded.
    /// </summary>
    bool useNativeIOS7Popup = false;
    bool bigPopup = false;
    GUISkin popupSkin;
    Rect box;
    Rect label;
    Rect icon;
    Rect[] buttonRects = null;
    Texture iconTex = null;
    PopupParams popupParams;

    public event AdAction DisableAllTouchesEvent;
    void OnDisableAllTouches()
    {
        if (DisableAllTouchesEvent != null)
            DisableAllTouchesEvent();
    }

    public event AdAction EnableAllTouchesEvent;
    void OnEnableAllTouches()
    {
        if (EnableAllTouchesEvent != null)
            EnableAllTouchesEvent();
    }

    public event AdActionString ClickButtonEvent;
    void OnClickButton(string button)
    {
        if (ClickButtonEvent != null)
            ClickButtonEvent(button);
    }

    public bool IsAppInstalled ( string appId ) {
        if ( !productNames.ContainsKey ( appId ) )
            return false;

        return PluginManager.AppIsInstalled ( appId );
    }

    public void Initialize(Transform parent, string[] apps)
    {
        if (parent != null)
        {
            transform.parent = parent;

        }

        iconsUrl = new Dictionary<string, string>();
        productNames = new Dictionary<string, string>();

        // Runs as a coroutine, so the dictionaries start empty. A ShowPopup call made before the
        // lookups finish takes the native branch.
        StartCoroutine(DownloadAllIcons(apps));

        // Layout and skin are prepared only when the OS version is 7 or higher. Otherwise box, the
        // rects and popupSkin keep their defaults.
        if (IsIOS7())
            PrepareIOS7Parameters();
    }

    public void ShowPopup(string appId, string title, string message, string[] buttons)
    {
        if (PMLogger.DEBUG) PMLogger.Log("ACHTUNG TryTry ShowPopup");
        
        // The native popup is used when the app has no cached entry, its lookup failed (stored
        // null), or the remote parameter is anything other than true in any letter case.
        if (iconsUrl.ContainsKey(appId) && iconsUrl[appId] != null && PluginManager.GetRemoteParameter("PROMPT_POPUP_ICONS_ON").ToUpper() == "TRUE")
        {
        }
        else
        {
            PluginManager.ShowPopup(title, message, buttons);
        }
    }

    IEnumerator DownloadAllIcons(string[] apps)
    {
        iconSemafor = 0;
        for (int i = 0; i != apps.Length; ++i)
        {
            iconSemafor++;
            StartCoroutine(TryGetIcon(apps[i]));

            // Yielding until the counter drops back to zero serialises the lookups: each app's
            // request finishes before the next one starts.
            while (iconSemafor > 0)
                yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator TryGetIcon(string appId)
    {

        WWW www = new WWW("https://itunes.apple.com/lookup?id=" + appId);
        yield return www;

        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            String jsonData = www.text;

            // Existing entries are kept, so an id that appears twice keeps its first successful
            // result.
            if(!iconsUrl.ContainsKey(appId))
                iconsUrl.Add(appId, GetUrlFromAppInfo(jsonData));

            if (!productNames.ContainsKey ( appId ))
                productNames.Add(appId, GetProductNameFromAppInfo(jsonData));
        }
        else
        {
            // Storing null records the failed lookup, so ShowPopup uses the native popup for this
            // app.
            iconsUrl.Add(appId, null);
            Debug.LogWarning("WARNING problem with connections to get itunes info about app " + appId);
        }
        // Releases the wait in DownloadAllIcons.
        iconSemafor--;
    }

    string GetUrlFromAppInfo(string appInfo)
    {
        // Uses a plain text search rather than JSON parsing. It finds the key together with its
        // opening quote and returns the characters up to the next quote, or null if the key is
        // absent.
        string artworkUrl = "artworkUrl60\":\"";
        int pos = appInfo.IndexOf(artworkUrl);

        if (pos == -1)
            return null;

        pos += artworkUrl.Length;

        int endPos = appInfo.IndexOf('"', pos);
        
        return appInfo.Substring(pos , endPos - pos);
    }

    string GetProductNameFromAppInfo(string appInfo)
    {
        string bundleId = "bundleId\":\"";
        int pos = appInfo.IndexOf(bundleId);

        if (pos == -1)
            return null;

        pos += bundleId.Length;

        int endPos = appInfo.IndexOf('"', pos);
        string productName = appInfo.Substring(pos, endPos - pos);
        string[] path = productName.Split('.');

        // Keeps only the last dot-separated part, so a bundle id of com.example.game yields game.
        return path[path.Length - 1];
    }

    /// <summary>
    /// Copies the text into popupParams, starts the texture download and blocks touches. OnGUI
    /// shows nothing until TryGetIconTex sets iconTex. iconsUrl must already hold appId, or the
    /// indexer throws KeyNotFoundException.
    /// </summary>
    void StartNativeIOS7Popup(string appId, string title, string message, string[] buttons)
    {
        popupParams.title = title;
        popupParams.message = message;
        popupParams.buttons = buttons;
        popupParams.iconUrl = iconsUrl[appId];

        StartCoroutine(TryGetIconTex(popupParams.iconUrl));

        useNativeIOS7Popup = true;

        OnDisableAllTouches();

    }

    bool IsIOS7()
    {
        if (PMLogger.DEBUG) PMLogger.Log("IsIOS7 " + PlistAndAppVerReader.GetOSVersion());

        // The reported OS version is compared as a float, so 7.0 and above counts.
        return PlistAndAppVerReader.GetOSVersion() >= 7.0f;
    }
   
    IEnumerator TryGetIconTex(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            iconTex = www.texture;
        }
        else
        {
            if (PMLogger.DEBUG) PMLogger.Log("Download Icon Texture impossible");
            iconTex = null;
            // On failure the custom popup is abandoned. The flag is cleared, touches are
            // re-enabled, and the same title, message and buttons go to the native popup.
            useNativeIOS7Popup = false;
            OnEnableAllTouches();

            PluginManager.ShowPopup(popupParams.title, popupParams.message, popupParams.buttons);
        }
    }

    void PrepareIOS7Parameters()
    {
        if (PMLogger.DEBUG) PMLogger.Log("ACHTUNG PrepareIOS7Parameters");

        // Both dimensions must exceed 1000 pixels to get the double-size layout and retina skin.
        // For example, 1024x768 gets the small layout.
        if (Screen.width > 1000 && Screen.height > 1000)
        {
            bigPopup = true;
        }
        else
        {
            bigPopup = false;
        }

        float width;
        float height;
        float iconSize;

        if (bigPopup)
        {
            width = 600;
            height = 300;
            iconSize = 128;
            popupSkin = (GUISkin)Resources.Load("PluginManager/NativeIOS7Skin/NativeIOS7Skin_retina");
        }
        else
        {
            width = 300f;
            height = 150f;
            iconSize = 64f;
            popupSkin = (GUISkin)Resources.Load("PluginManager/NativeIOS7Skin/NativeIOS7Skin");
        }

        PreparePopupRects(width, height, iconSize);
    }

    void PreparePopupRects(float width, float height, float iconSize)
    {
        if (PMLogger.DEBUG) PMLogger.Log("ACHTUNG PreparePopupRects");

        // Screen.width / 2 is integer division, so an odd width such as 801 gives a centre of 400.
        float CenterX = Screen.width / 2; 
        float CenterY = Screen.height / 2;

        box = new Rect(CenterX - width/2, CenterY - height/2, width, height);

        var margin = width * 0.01f;
        buttonRects = new Rect[2];
        // Example: on an 800x600 screen the small 300x150 box sits at (250,225) with margin 3.
        // Both buttons are at y 327 with size 145.5x45, the left one at x 253 and the right one at
        // x 401.5.
        buttonRects[0] = new Rect(box.x + margin,
            box.y + height * 0.7f - margin,
            width * 0.5f - 1.5f * margin,
            height * 0.3f);
        buttonRects[1] = new Rect(CenterX + margin / 2,                                   
            box.y + height * 0.7f - margin,
            width * 0.5f - 1.5f * margin,
            height * 0.3f);

        // The label fills the space between the top 20% of the box and the buttons. In the example
        // this is 327 - 225 - 30 - 6 = 66, placing the label at (320,255) with size 227x66.
        var labelHeight = buttonRects[0].y - box.y - height * 0.2f - 2 * margin;

        label = new Rect(box.x + margin * 2 + iconSize,
            box.y + height * 0.2f,
            width - 3 * margin - iconSize,
            labelHeight);

        // Centres the icon vertically on the label: in the example y = 225 + 30 + 33 - 32 = 256.
        icon = new Rect(box.x + margin,
            box.y + height * 0.2f + labelHeight / 2 - iconSize / 2,
            iconSize,
            iconSize);
    }

    /// <summary>
    /// Runs on every GUI pass. popupParams.buttons must hold at least two entries, since both are
    /// read whenever the popup is drawn.
    /// </summary>
    void OnGUI()
    {
        if (useNativeIOS7Popup && iconTex != null)
        {
            GUI.skin = popupSkin;

            GUI.Box(box, popupParams.title);
            GUI.Label(label, popupParams.message);
            GUI.DrawTexture(icon, iconTex);

            // A click closes the popup. Touches are re-enabled, the flag is cleared, the clicked
            // button's text goes out through ClickButtonEvent, and the downloaded texture is
            // destroyed.
            if (GUI.Button(buttonRects[0], popupParams.buttons[0]))
            {
                OnEnableAllTouches();
                useNativeIOS7Popup = false;
                OnClickButton(popupParams.buttons[0]);
                Destroy(iconTex);
                iconTex = null;
            }

            if (GUI.Button(buttonRects[1], popupParams.buttons[1]))
            {
                OnEnableAllTouches();
                useNativeIOS7Popup = false;
                OnClickButton(popupParams.buttons[1]);
                Destroy(iconTex);
                iconTex = null;
            }

            // Restores the default skin so the popup skin does not carry into later GUI calls.
            GUI.skin = null;
        }
    }

    /// <summary>
    /// Holds the pending popup's content, shared by StartNativeIOS7Popup, the native branch in
    /// TryGetIconTex and OnGUI.
    /// </summary>
    struct PopupParams
    {
        public string title;
        public string message;
        public string[] buttons;
        public string iconUrl;
    }
}
