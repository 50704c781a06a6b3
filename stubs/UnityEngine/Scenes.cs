// A plain stand-in for the Unity engine's UI text and scene loading.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Registered by the start, by build index.
        public static System.Action[] scenes;

        // At the end of the frame.
        public static void LoadSceneAsync(int sceneBuildIndex) => Engine.load = sceneBuildIndex;
    }
}
