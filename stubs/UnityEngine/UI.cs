// Stand-in for the Unity engine's UI (not the engine): an image and a text that keep their values.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text = "";
    }
}
