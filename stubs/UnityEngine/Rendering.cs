// Stand-in for Unity's renderers, Material, Sprite and UnityEngine.Rendering.SortingGroup: plain state, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An image asset; only its name is known.</summary>
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetTextureOffset(string name, Vector2 value) { textureOffsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { Vector2 v; return textureOffsets.TryGetValue(name, out v) ? v : Vector2.zero; }
    }

    public class Renderer : Component
    {
        Material ownMaterial;

        public bool enabled { get; set; } = true;
        /// <summary>The renderer's own material, made on first use.</summary>
        public Material material
        {
            // Unity makes this material as a copy of the shared material and names it after that
            // material plus " (Instance)"; this stub makes a blank Material and names it after the
            // renderer's object instead.
            get { return ownMaterial ?? (ownMaterial = new Material { name = name + " (Instance)" }); }
            set { ownMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class SpriteMask : Renderer
    {
        public float alphaCutoff { get; set; } = 0.2f;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public int positionCount
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, System.Math.Max(0, value)); }
        }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public Gradient colorGradient { get; set; } = new Gradient();
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}
