// Stand-in for Unity's physics queries: colliders are axis-aligned boxes, and Physics.Raycast tests the ray against the
// world bounds of every active, enabled collider whose GameObject's layer is in the mask, nearest first.
using System.Linq;

namespace UnityEngine
{
    /// <summary>A collider: a box of 1×1×1 at its transform's position, scaled by its transform.</summary>
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        /// <summary>The box in world space (the stand-in's boxes stay axis-aligned: rotation moves only their centre).</summary>
        public virtual Bounds bounds { get { return WorldBox(Vector3.zero, Vector3.one); } }

        internal Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 worldSize = new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z));
            return new Bounds(transform.TransformPoint(center), worldSize);
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        public override Bounds bounds { get { return WorldBox(m_Center, m_Size); } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        /// <summary>The nearest collider that the ray meets within maxDistance, among those on a layer of the mask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool hit = false;
            foreach (var collider in Engine.FindObjects(typeof(Collider)).Cast<Collider>())
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                if (!collider.bounds.IntersectRay(ray, out float distance) || distance > maxDistance) continue;
                if (hit && distance >= hitInfo.distance) continue;
                hit = true;
                hitInfo = new RaycastHit { collider = collider, point = ray.GetPoint(distance), distance = distance };
            }
            return hit;
        }
    }
}
