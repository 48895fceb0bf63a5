// Stand-in for UnityEngine.Material: no shader; it keeps the colours, floats and texture offsets set on it by property
// name. A property never set reads as a shader's usual default: white for a colour, 0 for a float, (0, 0) for an offset.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

        /// <summary>A copy of the material with the same name and property values.</summary>
        public Material(Material source)
        {
            name = source.name;
            _colors = new Dictionary<string, Color>(source._colors);
            _floats = new Dictionary<string, float>(source._floats);
            _offsets = new Dictionary<string, Vector2>(source._offsets);
        }

        /// <summary>A blank material, as art loaded from the Resources folders or a renderer's default is.</summary>
        internal Material(string name) { this.name = name; }

        /// <summary>The main colour, the "_Color" property.</summary>
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Color GetColor(string name) { return _colors.TryGetValue(name, out var value) ? value : Color.white; }
        public void SetColor(string name, Color value) { _colors[name] = value; }
        public float GetFloat(string name) { return _floats.TryGetValue(name, out var value) ? value : 0f; }
        public void SetFloat(string name, float value) { _floats[name] = value; }
        public Vector2 GetTextureOffset(string name) { return _offsets.TryGetValue(name, out var value) ? value : Vector2.zero; }
        public void SetTextureOffset(string name, Vector2 value) { _offsets[name] = value; }
    }
}
