// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are built in code by the host
// (Engine.SceneBuilder); loading one unloads the objects not kept with DontDestroyOnLoad.
// Part of stubs/, see README.md.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "Main" };

        /// <summary>The scenes of the build, by index (set by the host).</summary>
        public static string[] BuildScenes = { "Main" };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(BuildScenes[sceneBuildIndex]); }

        public static void LoadScene(string sceneName)
        {
            active = new Scene { name = sceneName };
            Engine.LoadScene(sceneName);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
