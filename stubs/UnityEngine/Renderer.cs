// Stand-in for Unity's renderers: they keep their values and draw nothing. A renderer's material is its own: the
// first read of `material` copies the shared one (or makes a blank default), as Unity's renderers do.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        bool _ownMaterial;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material material
        {
            get
            {
                if (!_ownMaterial)
                {
                    m_Material = m_Material == null ? new Material("Default-Material") : new Material(m_Material);
                    m_Material.name += " (Instance)";
                    _ownMaterial = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                _ownMaterial = true;
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>A skinned mesh's renderer: it keeps the weight set on each blend shape of its mesh (0 until set).</summary>
    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] Mesh m_Mesh;
        readonly Dictionary<int, float> _weights = new Dictionary<int, float>();

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }

        public float GetBlendShapeWeight(int index) { return _weights.TryGetValue(index, out var weight) ? weight : 0f; }

        public void SetBlendShapeWeight(int index, float value)
        {
            if (m_Mesh == null || index < 0 || index >= m_Mesh.blendShapeCount)
            {
                Debug.LogError("SetBlendShapeWeight: blend shape index " + index + " out of range.");
                return;
            }
            _weights[index] = value;
        }
    }
}
