// Stand-in for the Unity engine: asking for a scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // Scenes are engine assets: a load only records the name, for the host to read.
    public static class SceneManager
    {
        internal static string asked = "";
        public static void LoadScene(string sceneName) => asked = sceneName;
        public static Scene GetActiveScene() => new Scene { name = asked };
    }
}
