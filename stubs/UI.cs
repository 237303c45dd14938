// Stand-in for the game engine's UI (UnityEngine.UI): the values the scripts read and set. Nothing
// is drawn.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }
}
