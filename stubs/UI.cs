// Stand-in for Unity's UnityEngine.UI (not served by any registry): an Image keeps its color.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
