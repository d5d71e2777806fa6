// Stand-in for Unity's UI components, not Unity's code: a Text keeps its text, an Image its sprite
// and color. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }
}
