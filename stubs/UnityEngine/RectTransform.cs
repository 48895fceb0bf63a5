// Stand-in for UnityEngine.RectTransform: a Transform with a size and pivot, whose position is in screen pixels under an overlay canvas.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        /// <summary>The rect in screen pixels (stand-in: the world position is the screen position).</summary>
        internal Rect ScreenRect
        {
            get
            {
                Rect local = rect;
                Vector3 at = position;
                return new Rect(at.x + local.x, at.y + local.y, local.width, local.height);
            }
        }

        internal void CopyRect(RectTransform from)
        {
            sizeDelta = from.sizeDelta;
            pivot = from.pivot;
            anchorMin = from.anchorMin;
            anchorMax = from.anchorMax;
        }
    }
}
