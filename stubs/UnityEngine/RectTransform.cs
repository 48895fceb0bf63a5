// Stand-in for UnityEngine.RectTransform: a Transform with a size and pivot, whose position is in screen pixels under an overlay canvas.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 _sizeDelta = new Vector2(100, 100);

        /// <summary>The size (the stand-in's anchors do not stretch); a change sends OnRectTransformDimensionsChange.</summary>
        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set
            {
                if (_sizeDelta == value) return;
                _sizeDelta = value;
                Engine.SendToScripts(gameObject, "OnRectTransformDimensionsChange", false);
            }
        }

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
            _sizeDelta = from._sizeDelta;
            pivot = from.pivot;
            anchorMin = from.anchorMin;
            anchorMax = from.anchorMax;
        }
    }

    /// <summary>What a DrivenRectTransformTracker marks as driven, one bit per field and axis.</summary>
    [System.Flags]
    public enum DrivenTransformProperties
    {
        None = 0,
        All = -1,
        AnchoredPositionX = 2,
        AnchoredPositionY = 4,
        AnchoredPositionZ = 8,
        Rotation = 16,
        ScaleX = 32,
        ScaleY = 64,
        ScaleZ = 128,
        AnchorMinX = 256,
        AnchorMinY = 512,
        AnchorMaxX = 1024,
        AnchorMaxY = 2048,
        SizeDeltaX = 4096,
        SizeDeltaY = 8192,
        PivotX = 16384,
        PivotY = 32768,
        AnchoredPosition = AnchoredPositionX | AnchoredPositionY,
        AnchoredPosition3D = AnchoredPosition | AnchoredPositionZ,
        Scale = ScaleX | ScaleY | ScaleZ,
        AnchorMin = AnchorMinX | AnchorMinY,
        AnchorMax = AnchorMaxX | AnchorMaxY,
        SizeDelta = SizeDeltaX | SizeDeltaY,
        Pivot = PivotX | PivotY
    }

    /// <summary>
    /// Marks fields of RectTransforms as driven by a script. Unity uses it only to lock those fields in the editor's
    /// inspector; a player, like the stand-in, does nothing with it.
    /// </summary>
    public struct DrivenRectTransformTracker
    {
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) { }
        public void Clear() { }
    }
}
