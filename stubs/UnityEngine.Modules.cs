// A plain stand-in for the Unity engine's scene loading, at the next frame's start, and UI text.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static System.Collections.Generic.Dictionary<string, System.Action> scenes = new();
        internal static string pending;
        public static void LoadScene(string name) => pending = name;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}
