// Stand-in for the Unity engine, not Unity: the UI image and text, holding what would be drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0, 1); } }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
