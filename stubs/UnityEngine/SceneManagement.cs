// Stand-in for the Unity engine: SceneManager. Scenes are not written; a load empties the scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string active = "", pending;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>At the end of the frame, destroys what DontDestroyOnLoad does not keep.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}
