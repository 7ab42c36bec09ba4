// Stand-in for UnityEngine.UI's Graphic, Image and Text (and UnityEngine.TextAnchor): plain state, nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's abstract Graphic, this one is concrete, so a plain Graphic can be made.
    /// </summary>
    public class Graphic : Behaviour
    {
        static Material defaultGraphicMaterial;
        Material assignedMaterial;

        public Color color { get; set; } = Color.white;

        /// <summary>The shared material a graphic uses when none is assigned.</summary>
        public Material defaultMaterial
        {
            get { return defaultGraphicMaterial ?? (defaultGraphicMaterial = new Material { name = "Default UI Material" }); }
        }

        public Material material
        {
            get { return assignedMaterial != null ? assignedMaterial : defaultMaterial; }
            set { assignedMaterial = value; }
        }
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic
    {
        string shownText = "";

        public string text { get { return shownText; } set { shownText = value ?? ""; } }
        public int fontSize { get; set; } = 14;
        public int resizeTextMaxSize { get; set; } = 40;
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
