// The world-space GUI (PMGUI) and the tweens, through the scene that host/GameScene.Menus.cs builds.
using System.Collections.Generic;
using System.Globalization;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class PMGUITests : GameTest
{
    readonly List<string> events = new List<string>();

    public PMGUITests()
    {
        MenuManagerPMGUI menus = MenuManagerPMGUI.Instance;
        menus.MenuOpen += w => events.Add("open " + w.name);
        menus.MenuOpened += w => events.Add("opened " + w.name);
        menus.MenuClose += w => events.Add("close " + w.name);
        menus.MenuClosed += w => events.Add("closed " + w.name);
        Engine.Frame();
    }

    static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    static Vector3 At(string name) { return GameObject.Find(name).transform.localPosition; }

    static float Angle(string name) { return (GameObject.Find(name).transform.localEulerAngles.z + 540f) % 360f - 180f; }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
    }

    [Fact]
    public void MenuWindowsSlideInAndOutAndGoBack()
    {
        MenuManagerPMGUI menus = MenuManagerPMGUI.Instance;
        Assert.Equal("MainMenu", menus.CurrentMenu.name);
        Near(new Vector3(0f, 0f, 10f), At("MainMenu"));
        Near(new Vector3(5.625f, -10f, 10f), At("SettingsMenu"));

        string printed = Host("tap 540 1152\nwait 0.1");
        Assert.True(DragObserverPMGUI.Instance.BlockTouches);
        Assert.Equal(MenuWindowPMGUI.MenuState.Opening, menus.GetMenu("SettingsMenu").CurrentMenuState);
        printed += Host("wait 1");
        Assert.Contains("ANIMATING CHILDREN DONE", printed);
        Assert.False(DragObserverPMGUI.Instance.BlockTouches);
        Near(new Vector3(0f, 0f, 10f), At("SettingsMenu"));
        Near(new Vector3(-5.625f, 0f, 10f), At("MainMenu"));

        Host("tap 964 1804\nwait 1.5");
        Assert.Equal("MainMenu", menus.CurrentMenu.name);
        Near(new Vector3(0f, 0f, 10f), At("MainMenu"));
        Near(new Vector3(5.625f, 0f, 10f), At("SettingsMenu"));
        Assert.Equal(new[] { "open MainMenu", "opened MainMenu", "close MainMenu", "open SettingsMenu", "closed MainMenu", "opened SettingsMenu",
            "close SettingsMenu", "open MainMenu", "opened MainMenu", "closed SettingsMenu" }, events);
    }

    [Fact]
    public void MenuWindowsInterruptedMidAnimationEndInTheStateLastAsked()
    {
        // back while the close button still slides in: the opening ends there, and the window closes without opening again
        MenuManagerPMGUI menus = MenuManagerPMGUI.Instance;
        menus.OpenMenu("SettingsMenu");
        Engine.Run(0.7f);
        events.Clear();
        menus.GoBack();
        Engine.Run(2f);
        Assert.Equal(new[] { "opened SettingsMenu", "close SettingsMenu", "open MainMenu", "opened MainMenu", "closed SettingsMenu" }, events);

        // opened at once while sliding out, it stays open; closed at once while sliding in, it stays out of view
        MenuWindowPMGUI settings = menus.GetMenu("SettingsMenu");
        menus.OpenMenu("SettingsMenu");
        Engine.Run(1.5f);
        settings.Close();
        Engine.Run(0.7f);
        settings.OpenImmediate();
        Engine.Run(1.5f);
        Assert.Equal(MenuWindowPMGUI.MenuState.Open, settings.CurrentMenuState);
        Near(new Vector3(0f, 0f, 10f), At("SettingsMenu"));
        menus.GoBack(false);
        menus.OpenMenu("SettingsMenu");
        Engine.Run(0.2f);
        menus.OpenMenu("ShopMenu", false);
        Engine.Run(2f);
        Assert.Equal(MenuWindowPMGUI.MenuState.Closed, settings.CurrentMenuState);
        Assert.True(Mathf.Abs(At("SettingsMenu").x) > 5f);
    }

    [Fact]
    public void MenusOpenOverCloseAndGoBackPastTheFirstWithoutAnimation()
    {
        MenuManagerPMGUI menus = MenuManagerPMGUI.Instance;
        menus.OpenMenu("ShopMenu", false);
        menus.OpenMenu("SettingsMenu", false, false);
        Assert.Equal("ShopMenu", menus.CurrentMenu.name);
        Assert.Equal(MenuWindowPMGUI.MenuState.Open, menus.GetMenu("SettingsMenu").CurrentMenuState);
        Assert.Equal(MenuWindowPMGUI.MenuState.Closed, menus.GetMenu("MainMenu").CurrentMenuState);

        menus.CloseMenu("SettingsMenu", false);
        Assert.Equal(MenuWindowPMGUI.MenuState.Closed, menus.GetMenu("SettingsMenu").CurrentMenuState);
        Assert.Equal("ShopMenu", menus.CurrentMenu.name);

        menus.GoBack(false);
        Assert.Equal("MainMenu", menus.CurrentMenu.name);
        menus.CloseMenu("MainMenu", false);
        Assert.Null(menus.CurrentMenu);
        Assert.Equal(MenuWindowPMGUI.MenuState.Closed, menus.GetMenu("MainMenu").CurrentMenuState);
        menus.OpenMenu("NoSuchMenu");
        Assert.Null(menus.GetMenu("NoSuchMenu"));
        Assert.Null(menus.CurrentMenu);
    }

    [Fact]
    public void GameObjectAnimationsPlayInTheirWrapModes()
    {
        GameObjectAnimationPMGUI badge = Find<GameObjectAnimationPMGUI>("Badge");
        Assert.Equal(Vector3.zero, badge.transform.localScale);
        Vector3 arrow = At("Arrow");

        Engine.Run(0.48f);
        Assert.Equal(0f, Angle("Logo"), 1);
        Engine.Run(0.5f);
        Assert.Equal(10f, Angle("Logo"), 1);
        Engine.Run(0.54f);
        Assert.Equal(0f, Angle("Logo"), 1);
        Assert.Equal(arrow, At("Arrow"));

        string printed = Host("send Arrow Play\nsend Badge Play\nwait 1.5\nshow");
        Near(arrow + new Vector3(0.25f, 0f, 0f), At("Arrow"));
        Assert.Equal(Vector3.one, badge.transform.localScale);
        Assert.False(badge.IsPlaying);
        Assert.Contains("AnimStatus: \"Badge animation finished at scale 1\"", printed);

        // played in reverse, the loop starts each round again from its end
        GameObjectAnimationPMGUI arrowAnimation = Find<GameObjectAnimationPMGUI>("Arrow");
        arrowAnimation.Stop();
        arrowAnimation.PlayReverse();
        Engine.Run(1.25f);
        float stepped = At("Arrow").x - arrow.x;
        Assert.True(stepped > 0.25f && stepped < 0.5f, "stepped " + stepped);
    }

    [Fact]
    public void GameObjectAnimationControlsAndTimeModes()
    {
        GameObjectAnimationPMGUI badge = Find<GameObjectAnimationPMGUI>("Badge");
        int finished = 0;
        badge.AnimationFinished += a => finished++;
        badge.SetLastFrame();
        Assert.Equal(Vector3.one, badge.transform.localScale);
        badge.Rewind();
        Assert.Equal(Vector3.zero, badge.transform.localScale);
        badge.RewindReversed();
        Assert.Equal(Vector3.one, badge.transform.localScale);

        badge.PlayReverse();
        Engine.Run(1.1f);
        Assert.Equal(Vector3.zero, badge.transform.localScale);
        badge.Play(0.9f);
        Engine.Run(0.2f);
        Assert.Equal(Vector3.one, badge.transform.localScale);
        Assert.Equal(2, finished);

        // game time stands still with the time scale at 0, real time goes on
        badge.Rewind();
        badge.Play();
        float logo = Angle("Logo");
        Time.timeScale = 0f;
        Engine.Run(0.3f);
        Assert.Equal(logo, Angle("Logo"), 3);
        badge.Stop();
        Vector3 stopped = badge.transform.localScale;
        Assert.True(stopped.x > 0.5f && stopped.x < 1f);
        Engine.Run(0.5f);
        Assert.Equal(stopped, badge.transform.localScale);
        Assert.False(badge.IsPlaying);
        Assert.Equal(2, finished);
        badge.Hide();
        Assert.Equal(Vector3.zero, badge.transform.localScale);
    }

    [Fact]
    public void PlacementAtScreenEdgesAndBoundsOfObjects()
    {
        Assert.Equal(new Vector2(5.625f, 10f), PlacementManagerPMGUI.Instance.ScreenWorldSize);
        MenuManagerPMGUI.Instance.OpenMenu("SettingsMenu");
        Engine.Run(1.5f);
        Near(new Vector3(2.2125f, 4.4f, -1f), At("CloseButton"));
        Assert.Equal(PlacementManagerPMGUI.ScreenEdgePosition.BottomRight, PlacementManagerPMGUI.Instance.GetOppositeEdge(PlacementManagerPMGUI.ScreenEdgePosition.TopLeft));

        GameObject box = new GameObject("Box", typeof(BoxCollider), typeof(MeshRenderer));
        GameObject part = new GameObject("Part", typeof(MeshRenderer));
        part.transform.SetParent(box.transform);
        part.transform.localPosition = new Vector3(2f, 0f, 0f);
        box.AddComponent<ListElementPMGUI>();
        box.AddComponent<BoundsObjectPMGUI>();
        BoundsObjectPMGUI bounds = box.GetComponent<BoundsObjectPMGUI>();
        Assert.Equal(new Vector3(3f, 1f, 1f), bounds.Bounds.size);
        Assert.Equal(new Vector2(3f, 1f), box.GetComponent<ListElementPMGUI>().Size);
        Assert.Equal(new Vector3(-1f, 0f, 0f), bounds.TransformOffset);
        box.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
        bounds.boundsMode = BoundsObjectPMGUI.BoundsCalculation.MainCollider;
        Assert.Equal(new Vector3(2f, 2f, 2f), bounds.Bounds.size);
        bounds.boundsMode = BoundsObjectPMGUI.BoundsCalculation.SelectedRenderers;
        bounds.renderers = new[] { part.GetComponent<MeshRenderer>() };
        Assert.Equal(new Vector3(2f, 0f, 0f), bounds.Bounds.center);
        bounds.boundsMode = BoundsObjectPMGUI.BoundsCalculation.BoundsObjects;
        bounds.boundsObjects = new[] { Find<BoundsObjectPMGUI>("Item01"), Find<BoundsObjectPMGUI>("Item02") };
        Near(new Vector3(7f / 3f, 1f, 1f), bounds.Bounds.size);
    }

    [Fact]
    public void SlideListsFillFromChildrenAndSnapWhenDragged()
    {
        SlideListPMGUI pages = Find<SlideListPMGUI>("ShopList");
        SlideListPMGUI grids = Find<SlideListPMGUI>("GridList");
        Assert.Equal(3, pages.elements.Count);
        Assert.Equal(5.025f, pages.VisibleArea.x, 3);
        Assert.Equal(new[] { "grid1", "grid2" }, grids.elements.ConvertAll(e => e.name));
        Assert.Equal(6, grids.elements[1].transform.childCount);
        Near(new Vector3(0f, -2.5f, -0.2f), grids.elements[1].transform.localPosition);

        MenuManagerPMGUI.Instance.OpenMenu("ShopMenu", false);
        string printed = Host("drag 800 1440 300 1440\nwait 1\ndrag 540 500 540 900\nwait 1\nshow");
        Assert.Contains("ShopStatus: \"Shop page 2\"", printed);
        Assert.Contains("GridStatus: \"Grid page 2\"", printed);
        Assert.Equal(-5.025f, pages.parent.localPosition.x, 3);
        Assert.Equal(2.5f, grids.parent.localPosition.y, 3);
        Assert.Equal(new[] { "GUIInvisible", "GUI", "GUIInvisible" }, pages.elements.ConvertAll(e => LayerMask.LayerToName(e.gameObject.layer)));
        Vector3 list = pages.transform.position;
        Assert.Equal(new Vector4(list.x, list.y, pages.VisibleArea.x, 2.5f), Find<MeshRenderer>("Page1").sharedMaterial.GetVector("_ClipRect"));

        Host("tap 924 1056\nwait 1\ntap 924 1056\nwait 1");
        Assert.Equal(-10.05f, pages.parent.localPosition.x, 3);
    }

    [Fact]
    public void SlideListSnapsFlicksClampsAndClears()
    {
        SlideListPMGUI pages = Find<SlideListPMGUI>("ShopList");
        MenuManagerPMGUI.Instance.OpenMenu("ShopMenu", false);
        int began = 0, cleared = 0;
        pages.BeginMove += () => began++;
        pages.ListCleared += () => cleared++;

        // a quick flick turns one page though it went less than half a page; slow drags snap to the nearest page, within the list
        Drag(new Vector2(700f, 1440f), new Vector2(250f, 1440f), 3);
        Engine.Run(1f);
        Assert.Equal(-5.025f, pages.parent.localPosition.x, 3);
        Drag(new Vector2(900f, 1440f), new Vector2(100f, 1440f), 40);
        Drag(new Vector2(900f, 1440f), new Vector2(100f, 1440f), 40);
        Engine.Run(1f);
        Assert.Equal(-10.05f, pages.parent.localPosition.x, 3);
        Drag(new Vector2(100f, 1440f), new Vector2(1000f, 1440f), 40);
        Engine.Run(1f);
        Assert.Equal(-5.025f, pages.parent.localPosition.x, 3);

        pages.SetCurrentElement(0, false);
        Assert.Equal(0f, pages.parent.localPosition.x, 3);
        Assert.Equal(5, began);

        Vector2 area = Vector2.zero;
        ListElementPMGUI added = null;
        pages.ListVisibleAreaChanged += a => area = a;
        pages.ElementAdded += e => added = e;
        pages.VisibleArea = new Vector2(4f, 2.5f);
        Assert.Equal(new Vector2(4f, 2.5f), area);
        Assert.Equal(0.8125f, Find<BoxCollider>("CollisionBlocker1").size.x, 3);
        ListElementPMGUI page4 = new GameObject("Page4", typeof(MeshRenderer)).AddComponent<ListElementPMGUI>();
        pages.AddElement(page4);
        Assert.Same(page4, added);
        Near(new Vector3(12f, 0f, -0.2f), page4.transform.localPosition);
        Assert.Equal(LayerMask.NameToLayer("GUI"), page4.gameObject.layer);

        pages.ClearList();
        Engine.Frame();
        Assert.Empty(pages.elements);
        Assert.Null(GameObject.Find("Page4"));
        Assert.Equal(1, cleared);
    }

    void Drag(Vector2 from, Vector2 to, int steps)
    {
        Input.QueueTouch(TouchPhase.Began, from);
        for (int i = 1; i <= steps; i++) Input.QueueTouch(TouchPhase.Moved, from + (to - from) * ((float)i / steps));
        Input.QueueTouch(TouchPhase.Ended, to);
        for (int i = 0; i < steps + 2; i++) Engine.Frame();
    }

    [Fact]
    public void TouchesReachTheObserverColliderUnderThem()
    {
        MenuManagerPMGUI.Instance.OpenMenu("ShopMenu", false);
        ObserverColliderPMGUI button = Find<ObserverColliderPMGUI>("PrevButton");
        List<string> touches = new List<string>();
        button.TouchDown += t => touches.Add("down");
        button.TouchUp += t => touches.Add("up");
        button.TouchCancel += t => touches.Add("cancel");
        button.BeginMove += t => touches.Add("begin");
        button.Moving += t => touches.Add("moving " + t.deltaWorldPosition.x.ToString("0.00", CultureInfo.InvariantCulture));
        button.EndMove += t => touches.Add("end");

        Host("tap 156 1056\ntap 540 900");
        Drag(new Vector2(156f, 1056f), new Vector2(252f, 1056f), 2);
        Drag(new Vector2(156f, 1056f), new Vector2(156f, 900f), 0);
        button.registerInAreaOnly = false;
        Drag(new Vector2(156f, 1056f), new Vector2(156f, 900f), 0);
        Assert.Equal(new[] { "down", "up", "down", "cancel", "begin", "moving 0.25", "moving 0.25", "end", "down", "cancel", "down", "up" }, touches);

        touches.Clear();
        DragObserverPMGUI.Instance.BlockTouches = true;
        Host("tap 156 1056");
        DragObserverPMGUI.Instance.BlockTouches = false;
        button.gameObject.layer = 0;
        Host("tap 156 1056");
        Assert.Empty(touches);
    }

    [Fact]
    public void CanvasGroupFadesRotationsAndShakesTween()
    {
        CanvasGroup panel = Find<CanvasGroup>("FadePanel");
        CanvasGroup[] tips = Find<CanvasGroupsFadeAnimator>("Tips").canvases;
        Engine.Run(0.48f);
        Assert.Equal(0f, panel.alpha, 2);
        Assert.Equal(90f, Angle("Gear"), 1);
        Engine.Run(0.5f);
        Assert.Equal(0.5f, panel.alpha, 2);
        Engine.Run(0.5f);
        Assert.Equal(1f, panel.alpha, 2);
        Engine.Run(0.7f);
        Assert.Equal(new[] { 0f, 1f, 0f }, System.Array.ConvertAll(tips, c => c.alpha));
        string printed = Host("wait 0.4\nshow");
        Assert.Equal(0f, panel.alpha, 2);
        Assert.Contains("FadeStatus: \"Fade completed\"", printed);
        Assert.InRange(tips[2].alpha, 0.1f, 0.4f);
        Assert.Equal(1f, tips[1].alpha + tips[2].alpha, 3);

        Rotate gear = Find<Rotate>("Gear");
        gear.onStopPlayBackwards = true;
        gear.StartRotate();
        Engine.Run(0.5f);
        Assert.Equal(90f, Angle("Gear"), 1);
        gear.StopRotate();
        Engine.Run(0.6f);
        Assert.False(gear.isAnim);
        Assert.Equal(0f, Angle("Gear"), 1);

        Shake bell = Find<Shake>("Bell");
        bell.StartShake();
        float most = 0f;
        for (int i = 0; i < 10; i++)
        {
            Engine.Frame();
            most = Mathf.Max(most, Mathf.Abs(Angle("Bell")));
        }
        Assert.InRange(most, 1f, 15f);
        bell.StopShake();
        Assert.Equal(0f, Angle("Bell"), 3);
    }
}
