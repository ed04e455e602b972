// The game's scene, built in code as a Unity scene would hold it: its objects, components and the fields
// that the code reads. Each part of the game adds its objects in a file of its own (GameScene.*.cs).
// The tests build the same scene.
using UnityEngine;

public static partial class GameScene
{
    public static void Build()
    {
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        BuildPromo();
        BuildPluginManager();
        BuildServices();
        BuildAds();
        BuildMenus();
        BuildStore();
        BuildGame();
        FollowGameState();
    }

    static partial void BuildPromo();
    static partial void BuildPluginManager();
    static partial void BuildServices();
    static partial void BuildAds();
    static partial void BuildMenus();
    static partial void BuildStore();
    static partial void BuildGame();
    static partial void FollowGameState();
}
