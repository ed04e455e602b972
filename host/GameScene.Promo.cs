// The maker's own promotion in the scene: the ValvitixCamera (orthographic, layer 31, with its DragObserverPMGUI)
// that the cross-promo ads, the interactive icons and the bubbles are seen through, the ValvitixBanner with its
// bubbles manager and dimness, the corner bubble that starts the bubbles (BubbleStarter, bottom right), a
// scene-placed interactive icon (SceneIcon, scene icon id 1; its button SceneIconButton takes `click`), a touch
// area over the top left quarter of the screen, and the ValvitixBannerGUI test panel (IMGUI buttons, clicked by
// their labels, e.g. `click ValvitixFullScreen`). The label PromoStatus tells what happened last (see `show`).
// Buttons of the promo panel (`click NAME`):
//   cross-promo      CrossPromoAd CrossPromoBanner (HideBanner of the ads panel hides it) FirstCrossPromo RefreshCrossPromo
//   icons            RegisterIcons (two places, 200 1700 and 880 1700, 180 px) UnregisterIcon (the first)
//                    UnregisterIcons IconsBanner (the icons banner at the bottom) RegisterSceneIcon UnregisterSceneIcon IconsCount
//   bubbles          ShowBubbles ShowBubblesVariant HideBubbles
//   others           RedeemCode ValvitixPrompt ValvitixPromptLater
// A cross-promo interstitial covers the screen: its close cross sits at the top right (tap 984 1824), a tap
// elsewhere on it opens the store; a cross-promo banner sits at the bottom (tap 540 40).
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
    /// <summary>The layer of what the ValvitixCamera sees (its DragObserverPMGUI's mask is int.MinValue).</summary>
    const int ValvitixLayer = 31;

    static Text promoStatus;

    static partial void BuildPromo()
    {
        GameObject cameraObject = new GameObject("ValvitixCamera", typeof(Camera));
        cameraObject.transform.position = new Vector3(-2000f, 0f, -10f);
        Camera camera = cameraObject.GetComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 125f;
        camera.depth = 2f;
        camera.cullingMask = 1 << ValvitixLayer;
        DragObserverPMGUI observer = new GameObject("ValvitixDragObserver", typeof(DragObserverPMGUI)).GetComponent<DragObserverPMGUI>();
        observer.Cam = camera;
        observer.LayerMask = int.MinValue;

        // in front of the camera, not under it: the interactive ads switch the camera's object off when they end
        GameObject banner = new GameObject("ValvitixBanner", typeof(ValvitixBanner), typeof(BubblesManager));
        banner.transform.position = new Vector3(-2000f, 0f, 0f);
        ValvitixBanner valvitix = banner.GetComponent<ValvitixBanner>();
        valvitix.bubbleManager = banner.GetComponent<BubblesManager>();
        valvitix.bubbleManager.bubbleCamera = camera;
        valvitix.dimness = new GameObject("BubblesDimness", typeof(MeshRenderer));
        valvitix.dimness.transform.SetParent(banner.transform, false);
        valvitix.dimness.SetActive(false);

        GameObject starter = new GameObject("BubbleStarter", typeof(BubbleStarter));
        starter.transform.position = new Vector3(-2000f, 0f, 0f);
        starter.GetComponent<BubbleStarter>().spawnPoint = BubbleCorner.right_bottom;

        BuildSceneIcon();

        Transform panel = new GameObject("PromoPanel").transform;
        promoStatus = new GameObject("PromoStatus", typeof(Text)).GetComponent<Text>();
        promoStatus.transform.SetParent(panel);

        Service(panel, "CrossPromoAd", () => PluginManager.ShowAdWithVariant("CP"));
        Service(panel, "CrossPromoBanner", () => PluginManager.ShowBannerWithVariant("CP", BannerPosition.bottom_center));
        Service(panel, "FirstCrossPromo", () => PMCrossPromoMechanism.Instance.InitFirstAd(false));
        Service(panel, "RefreshCrossPromo", () => PMCrossPromoMechanism.Instance.RefreshConfig(PluginManager.GetLocalParameter("PM_CP_CONF")));
        Service(panel, "RegisterIcons", () => { PluginManager.RegisterInteractiveIconPlace(200, 1700, 180); PluginManager.RegisterInteractiveIconPlace(880, 1700, 180); });
        Service(panel, "UnregisterIcon", () => PluginManager.UnregisterInteractiveIconPlace(200, 1700, 0.35f));
        Service(panel, "UnregisterIcons", () => PluginManager.UnregisterAllInteractiveIconPlaces(0.35f));
        Service(panel, "IconsBanner", () => PluginManager.ShowBannerWithVariant("II", BannerPosition.bottom_center));
        Service(panel, "RegisterSceneIcon", () => PluginManager.RegisterSceneInteractiveIcon(1));
        Service(panel, "UnregisterSceneIcon", () => PluginManager.UnregisterSceneInteractiveIcon(1, 0.35f));
        Service(panel, "IconsCount", () => PromoStatus(PluginManager.GetAvailableIconsCount() + " icon(s) available"));
        Service(panel, "ShowBubbles", PluginManager.ShowInteractiveAd);
        Service(panel, "ShowBubblesVariant", () => PluginManager.ShowInteractiveAdWithVariant("default"));
        Service(panel, "HideBubbles", PluginManager.HideInteractiveAd);
        Service(panel, "RedeemCode", PluginManager.GetRewardForCode);
        Service(panel, "ValvitixPrompt", () => PromoStatus("prompt shown: " + PluginManager.ShowValvitixPrompt(true)));
        Service(panel, "ValvitixPromptLater", () => PromoStatus("prompt shown: " + PluginManager.ShowValvitixPrompt(false)));

        PMTouchArea area = new GameObject("TouchArea", typeof(PMTouchArea)).GetComponent<PMTouchArea>();
        area.SetAreaToMonitor(0f, 0f, UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        area.areaTouchUpEvent += () => PromoStatus("touch area tapped");
        new GameObject("ValvitixBannerGUI", typeof(ValvitixBannerGUI));

        PluginManager.InteractiveIconWasShownEvent += (x, y) => PromoStatus("icon shown at " + x + " " + y);
        PluginManager.InteractiveIconWasHiddenEvent += (x, y) => PromoStatus("icon hidden at " + x + " " + y);
        PluginManager.GetRewardSuccessEvent += (type, count) => PromoStatus("reward: " + count + " " + type);
        PluginManager.FailToGetRewardEvent += code => PromoStatus("no reward: " + code);
        PMCrossPromoMechanism.ConfigUpdateEvent += diff => PromoStatus("cross-promo config override of " + string.Join(", ", diff.Keys));
    }

    /// <summary>An interactive icon placed in the scene (id 1), hidden until registered; its child takes the clicks.</summary>
    static void BuildSceneIcon()
    {
        GameObject icon = new GameObject("SceneIcon");
        icon.transform.position = new Vector3(0f, -3f, 0f);
        icon.transform.localScale = new Vector3(0f, 0f, 1f);
        icon.SetActive(false);
        GameObjectAnimationPMGUI animation = icon.AddComponent<GameObjectAnimationPMGUI>();
        animation.sceneIconId = 1;
        animation.animationTime = 0.35f;
        animation.animationData = Animations(new AnimationDataPMGUI { animationType = AnimationDataPMGUI.AnimationType.Scale, scaleFrom = new Vector3(0f, 0f, 1f) });
        GameObject button = new GameObject("SceneIconButton", typeof(MeshRenderer), typeof(BoxCollider), typeof(ObserverColliderPMGUI));
        button.transform.SetParent(icon.transform, false);
        button.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        icon.AddComponent<PMInteractiveIconController>().colliderPMGUI = button.GetComponent<ObserverColliderPMGUI>();
        button.AddComponent<PMSceneInteractiveIconButton>();
        icon.SetActive(true);
    }

    static void PromoStatus(string text)
    {
        promoStatus.text = text;
    }
}
