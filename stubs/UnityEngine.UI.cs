// Stand-in for the game engine's UI texts and images (UnityEngine.UI) and scene loading
// (UnityEngine.SceneManagement). A text that changes is printed as "NAME: TEXT".
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        private string _text = "";
        public string text
        {
            get { return _text; }
            set
            {
                if (_text == value) return;
                _text = value;
                EngineLoop.Print(gameObject.name + ": " + value.Replace("\n", " / "));
            }
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { EngineLoop.LoadScene(sceneName); }
    }
}
