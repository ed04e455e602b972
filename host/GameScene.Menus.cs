// The game's world-space GUI (the PMGUI framework): a GUI camera whose DragObserverPMGUI passes touches to the
// observer colliders, three menu windows that slide in and out (MainMenu opens first), animated objects, fades,
// and two slide lists (pages filled from children, and a grid of items). It all sits under the GUI camera, far
// from the game world. A spot (x, y) of an open window, in world units, is the screen pixel (540 + 192x, 960 + 192y):
//   MainMenu      SettingsButton (0, 1): tap 540 1152     ShopButton (0, -1): tap 540 768
//   SettingsMenu  CloseButton (slides into the top right corner): tap 964 1804
//   ShopMenu      PrevButton (-2, 0.5): tap 156 1056      NextButton (2, 0.5): tap 924 1056
//                 BackButton (0, -4.25): tap 540 144      the page list across y = 2.5: drag 800 1440 300 1440
// The labels MenuStatus, ShopStatus, GridStatus, AnimStatus and FadeStatus tell what happened (see `show`).
using System;
using AssemblyCSharp;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public static partial class GameScene
{
    static int guiLayer;

    static partial void BuildMenus()
    {
        guiLayer = LayerMask.NameToLayer("GUI");
        GameObject root = new GameObject("GUICamera");
        root.SetActive(false); // the GUI wakes up at once when set up, as a loaded scene does
        root.layer = guiLayer;
        root.transform.position = new Vector3(1000f, 0f, 0f);
        Camera camera = root.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5f;
        camera.depth = 1f;
        camera.cullingMask = 1 << guiLayer;
        DragObserverPMGUI observer = root.AddComponent<DragObserverPMGUI>();
        observer.Cam = camera;
        observer.LayerMask = 1 << guiLayer;

        TextMesh menuStatus = Label("MenuStatus", root.transform, 0f, -4.8f, 9f, "");
        BuildMainMenu(root.transform, Label("AnimStatus", root.transform, 0f, -4.6f, 9f, ""));
        BuildSettingsMenu(root.transform, Label("FadeStatus", root.transform, 0f, -4.4f, 9f, ""));
        BuildShopMenu(root.transform, Label("ShopStatus", root.transform, 0f, -4.2f, 9f, ""), Label("GridStatus", root.transform, 0f, -4f, 9f, ""));
        MenuManagerPMGUI.Instance.MenuOpened += menu => menuStatus.text = menu.name + " open";
        root.SetActive(true);
    }

    static void BuildMainMenu(Transform parent, TextMesh animStatus)
    {
        Transform window = Window("MainMenu", parent, true).transform;
        Label("Title", window, 0f, 4f, -1f, "Dancing Line");
        Button("SettingsButton", window, 0f, 1f, "Settings", () => MenuManagerPMGUI.Instance.OpenMenu("SettingsMenu"));
        Button("ShopButton", window, 0f, -1f, "Shop", () => MenuManagerPMGUI.Instance.OpenMenu("ShopMenu"));

        // a logo that swings back and forth, an arrow that steps on in a loop once played, a badge that pops up when played
        Animated("Logo", window, 0f, 2.5f, new AnimationDataPMGUI { animationType = AnimationDataPMGUI.AnimationType.Rotate, rotationFrom = new Vector3(0f, 0f, -10f), rotationTo = new Vector3(0f, 0f, 10f), ease = EasePMGUI.Linear },
            GameObjectAnimationPMGUI.AnimationWrapMode.PingPong, GameObjectAnimationPMGUI.ActionOnAwake.Play).timeMode = AnimationContainersPMGUI.TimeMode.GameTime;
        Animated("Arrow", window, -1.8f, 2.5f, new AnimationDataPMGUI { animationType = AnimationDataPMGUI.AnimationType.Move, positionFromType = AnimationDataPMGUI.PositionType.CurrentPosition, positionToType = AnimationDataPMGUI.PositionType.RelativeVector, positionTo = new Vector3(0.5f, 0f, 0f), ease = EasePMGUI.Linear },
            GameObjectAnimationPMGUI.AnimationWrapMode.Loop, GameObjectAnimationPMGUI.ActionOnAwake.Rewind);
        GameObjectAnimationPMGUI badge = Animated("Badge", window, 1.8f, 2.5f, new AnimationDataPMGUI { animationType = AnimationDataPMGUI.AnimationType.Scale, scaleFrom = Vector3.zero },
            GameObjectAnimationPMGUI.AnimationWrapMode.None, GameObjectAnimationPMGUI.ActionOnAwake.Hide);
        badge.AnimationFinished += a => animStatus.text = "Badge animation finished at scale " + a.transform.localScale.x;
    }

    static void BuildSettingsMenu(Transform parent, TextMesh fadeStatus)
    {
        MenuWindowPMGUI settings = Window("SettingsMenu", parent, false);
        settings.animationMode = MenuWindowPMGUI.MenuAnimationMode.ChildrenSequential;
        Transform window = settings.transform;
        Label("Title", window, 0f, 3f, -1f, "Settings");

        // the close button slides into the top right corner once the window is in
        GameObject close = Button("CloseButton", window, 2f, 4f, "X", () => MenuManagerPMGUI.Instance.GoBack()).gameObject;
        close.GetComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);
        GameObjectAnimationPMGUI slideIn = SlideIn(close, PlacementManagerPMGUI.ScreenEdgePosition.TopRight, AnimationDataPMGUI.PositionType.ScreenEdgeInside, PlacementManagerPMGUI.ScreenEdgePosition.TopRight);
        close.AddComponent<MenuElementPMGUI>().gameObjectAnimation = slideIn;

        // a welcome text that fades in and out once, tips that take turns, a turning gear and a shaking bell
        CanvasGroupAnimator fade = Node("FadePanel", window, 0f, 1.5f, -1f, typeof(TextMesh), typeof(CanvasGroup), typeof(CanvasGroupAnimator)).GetComponent<CanvasGroupAnimator>();
        fade.GetComponent<TextMesh>().text = "Welcome";
        fade.StartOnEnable = true;
        fade.Duration = 1f;
        fade.Delay = 0.5f;
        fade.AlphaEndValue = 1f;
        fade.Ease = Ease.Linear;
        fade.Loops = 2;
        fade.LoopType = LoopType.Yoyo;
        fade.OnStarted = new UnityEvent();
        fade.OnStarted.AddListener(() => fadeStatus.text = "Fade started");
        fade.OnCompleted = new UnityEvent();
        fade.OnCompleted.AddListener(() => fadeStatus.text = "Fade completed");
        CanvasGroupsFadeAnimator tips = Node("Tips", window, 0f, 0f, -1f, typeof(CanvasGroupsFadeAnimator)).GetComponent<CanvasGroupsFadeAnimator>();
        tips.DurationPerCanvas = 1f;
        tips.FadeDuration = 0.5f;
        tips.canvases = new CanvasGroup[3];
        for (int i = 0; i < 3; i++)
        {
            tips.canvases[i] = Node("Tip" + (i + 1), tips.transform, 0f, 0f, 0f, typeof(TextMesh), typeof(CanvasGroup)).GetComponent<CanvasGroup>();
            tips.canvases[i].GetComponent<TextMesh>().text = "Tip " + (i + 1);
        }
        Rotate gear = Node("Gear", window, -1.5f, -2f, -1f, typeof(MeshRenderer), typeof(Rotate)).GetComponent<Rotate>();
        gear.easeType = Ease.Linear;
        gear.startOnEnable = true;
        gear.loop = true;
        gear.loopDelayTo = 0.5f;
        Shake bell = Node("Bell", window, 1.5f, -2f, -1f, typeof(MeshRenderer), typeof(Shake)).GetComponent<Shake>();
        bell.shakeType = Shake.ShakeType.ROTATION;
        bell.duration = 0.5f;
        bell.strength = new Vector3(0f, 0f, 15f);
        bell.startOnEnable = true;
        bell.loop = true;
        bell.loopDelayFrom = 1f;
        bell.loopDelayTo = 2f;
    }

    static void BuildShopMenu(Transform parent, TextMesh shopStatus, TextMesh gridStatus)
    {
        Transform window = Window("ShopMenu", parent, false).transform;
        Label("Title", window, 0f, 4.25f, -1f, "Shop");

        // three pages side by side, as wide as the screen, shown through a clipping material
        SlideListPMGUI pages = Node("ShopList", window, 0f, 2.5f, -0.5f, typeof(SlideListPMGUI), typeof(SlideListElementHiderPMGUI), typeof(ListClippingPMGUI)).GetComponent<SlideListPMGUI>();
        pages.direction = DirectionPMGUI.Forward;
        pages.visibleArea = new Vector2(5f, 2.5f);
        pages.FocusChange += page => shopStatus.text = "Shop page " + (page + 1);
        Material clipped = new Material(Shader.Find("PMGUI/Clipped"));
        ListClippingPMGUI clipping = pages.GetComponent<ListClippingPMGUI>();
        clipping.list = pages;
        clipping.elementMaterials = new[] { clipped };
        ListManagerPMGUI pageManager = Node("ShopPages", window, 0f, 0f, 0f, typeof(ListManagerPMGUI)).GetComponent<ListManagerPMGUI>();
        pageManager.list = pages;
        pageManager.matchListWidthToScreen = true;
        pageManager.widthMargin = 0.3f;
        for (int i = 1; i <= 3; i++)
        {
            GameObject page = Node("Page" + i, pageManager.transform, 0f, 0f, 0f, typeof(MeshRenderer), typeof(TextMesh));
            page.transform.localScale = new Vector3(4.5f, 2f, 1f);
            page.GetComponent<MeshRenderer>().sharedMaterial = clipped;
            page.GetComponent<TextMesh>().text = "Page " + i;
        }
        Button("PrevButton", window, -2f, 0.5f, "<", () => pages.SwitchToElementByOne(-1));
        Button("NextButton", window, 2f, 0.5f, ">", () => pages.SwitchToElementByOne(1));

        // twelve items packed into grid pages of 3 x 2, one page under the other
        SlideListPMGUI grids = Node("GridList", window, 0f, -1.75f, -0.5f, typeof(SlideListPMGUI)).GetComponent<SlideListPMGUI>();
        grids.alignment = AlignmentPMGUI.Vertical;
        grids.direction = DirectionPMGUI.Forward;
        grids.visibleArea = new Vector2(4f, 2.5f);
        grids.createBlockingColliders = false;
        grids.FocusChange += page => gridStatus.text = "Grid page " + (page + 1);
        GridListManagerPMGUI gridManager = Node("GridItems", window, 0f, 0f, 0f, typeof(GridListManagerPMGUI)).GetComponent<GridListManagerPMGUI>();
        gridManager.list = grids;
        gridManager.elementMargin = new Vector2(0.2f, 0.2f);
        for (int i = 1; i <= 12; i++) Node("Item" + i.ToString("00"), gridManager.transform, 0f, 0f, 0f, typeof(MeshRenderer), typeof(BoundsObjectPMGUI));

        Button("BackButton", window, 0f, -4.25f, "Back", () => MenuManagerPMGUI.Instance.GoBack());
    }

    /// <summary>A menu window with a collider the size of the screen, sliding in from the right.</summary>
    static MenuWindowPMGUI Window(string name, Transform parent, bool isDefault)
    {
        GameObject go = Node(name, parent, 0f, 0f, 0f, typeof(BoxCollider));
        SlideIn(go, PlacementManagerPMGUI.ScreenEdgePosition.Right, AnimationDataPMGUI.PositionType.LocalPosition, PlacementManagerPMGUI.ScreenEdgePosition.None);
        MenuWindowPMGUI window = go.AddComponent<MenuWindowPMGUI>();
        window.defaultPlacementData = new MenuWindowPMGUI.WindowPlacementData();
        window.isDefault = isDefault;
        window.guiZPosition = 10f;
        return window;
    }

    /// <summary>A move from outside a screen edge to a place in view, the object's collider giving its bounds.</summary>
    static GameObjectAnimationPMGUI SlideIn(GameObject go, PlacementManagerPMGUI.ScreenEdgePosition fromEdge, AnimationDataPMGUI.PositionType toType, PlacementManagerPMGUI.ScreenEdgePosition toEdge)
    {
        BoundsObjectPMGUI bounds = go.AddComponent<BoundsObjectPMGUI>();
        bounds.boundsMode = BoundsObjectPMGUI.BoundsCalculation.MainCollider;
        GameObjectAnimationPMGUI slide = go.AddComponent<GameObjectAnimationPMGUI>();
        slide.boundsObject = bounds;
        slide.animationData = Animations(new AnimationDataPMGUI
        {
            animationType = AnimationDataPMGUI.AnimationType.Move,
            positionFromType = AnimationDataPMGUI.PositionType.ScreenEdgeOutside, positionFromEdge = fromEdge,
            positionToType = toType, positionToEdge = toEdge, edgeMarginTo = new Vector2(0.2f, 0.2f)
        });
        return slide;
    }

    static GameObjectAnimationPMGUI Animated(string name, Transform parent, float x, float y, AnimationDataPMGUI data, GameObjectAnimationPMGUI.AnimationWrapMode wrapMode, GameObjectAnimationPMGUI.ActionOnAwake actionOnAwake)
    {
        GameObjectAnimationPMGUI animation = Node(name, parent, x, y, -1f, typeof(MeshRenderer), typeof(GameObjectAnimationPMGUI)).GetComponent<GameObjectAnimationPMGUI>();
        animation.animationTime = 1f;
        animation.animationData = Animations(data);
        animation.wrapMode = wrapMode;
        animation.actionOnAwake = actionOnAwake;
        return animation;
    }

    /// <summary>The animation data of the three types (move, scale, rotate), the given one used.</summary>
    static AnimationDataPMGUI[] Animations(AnimationDataPMGUI used)
    {
        AnimationDataPMGUI[] data = new AnimationDataPMGUI[3];
        for (int i = 0; i < data.Length; i++) data[i] = new AnimationDataPMGUI { animationType = (AnimationDataPMGUI.AnimationType)i };
        used.isUsed = true;
        data[(int)used.animationType] = used;
        return data;
    }

    /// <summary>A button: a touch released on it calls the action.</summary>
    static ObserverColliderPMGUI Button(string name, Transform parent, float x, float y, string text, Action onTap)
    {
        GameObject go = Node(name, parent, x, y, -1f, typeof(BoxCollider), typeof(ObserverColliderPMGUI), typeof(TextMesh));
        go.GetComponent<BoxCollider>().size = new Vector3(1.5f, 0.6f, 0.1f);
        go.GetComponent<TextMesh>().text = text;
        ObserverColliderPMGUI button = go.GetComponent<ObserverColliderPMGUI>();
        button.TouchUp += touch => onTap();
        return button;
    }

    static TextMesh Label(string name, Transform parent, float x, float y, float z, string text)
    {
        TextMesh label = Node(name, parent, x, y, z, typeof(TextMesh)).GetComponent<TextMesh>();
        label.text = text;
        return label;
    }

    /// <summary>An object of the GUI layer under a parent; its components wake up with the GUI.</summary>
    static GameObject Node(string name, Transform parent, float x, float y, float z, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.layer = guiLayer;
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }
}
