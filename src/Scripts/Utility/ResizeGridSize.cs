/*
 * Scales a GridLayoutGroup's cell size, spacing and padding from values designed for a reference
 * size. On each axis it uses the smaller of this rect and its parent's rect. Components are cached
 * on enable and fetched again in the dimension callback when unset, so the grid updates whenever
 * its rect changes, also in edit mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnitCard.Utility
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(GridLayoutGroup))]
    public class ResizeGridSize : UIBehaviour
    {
        private GridLayoutGroup _gridLayout;
        private RectTransform _parentRectTransform;
        private RectTransform _rectTransform;

        [SerializeField]
        private Vector2 _referenceCellSize = Vector2.zero;

        [SerializeField]
        private Vector2 _referenceCellSpacing = Vector2.zero;

        [SerializeField]
        private RectOffset _referencePadding;

        [SerializeField]
        private Vector2 _referenceSize = Vector2.zero;

        protected override void OnEnable()
        {
            base.OnEnable();

            _rectTransform = GetComponent<RectTransform>();
            _gridLayout = GetComponent<GridLayoutGroup>();

            // A root object has no parent, so the parent lookup is skipped on enable.
            if (transform.parent != null)
            {
                _parentRectTransform = transform.parent.GetComponent<RectTransform>();
            }
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            if (_parentRectTransform == null)
            {
                _parentRectTransform = transform.parent.GetComponent<RectTransform>();
            }

            if (_gridLayout == null)
            {
                _gridLayout = GetComponent<GridLayoutGroup>();
            }

            if (_parentRectTransform == null)
            {
                _parentRectTransform = transform.parent.transform as RectTransform;
            }

            // The smaller size is used so the grid fits within the parent even when this rect is
            // larger; a 500-wide rect in a 300-wide parent uses 300.
            float widthToUse = Mathf.Min(_rectTransform.rect.width, _parentRectTransform.rect.width);
            float heightToUse = Mathf.Min(_rectTransform.rect.height, _parentRectTransform.rect.height);

            // Each axis uses its own ratio. With a reference size of 200×100 and a reference cell
            // of 50×20, a 300×150 area gives cells of 75×30.
            _gridLayout.cellSize = new Vector2(widthToUse * (_referenceCellSize.x / _referenceSize.x), heightToUse * (_referenceCellSize.y / _referenceSize.y));
            _gridLayout.spacing = new Vector2(widthToUse * (_referenceCellSpacing.x / _referenceSize.x), heightToUse * (_referenceCellSpacing.y / _referenceSize.y));
            // RectOffset holds integers, so the scaled padding is rounded. Left and right padding
            // scale with width, and top and bottom padding scale with height.
            _gridLayout.padding = new RectOffset(
                Mathf.RoundToInt(widthToUse * (_referencePadding.left / _referenceSize.x)),
                Mathf.RoundToInt(widthToUse * (_referencePadding.right / _referenceSize.x)),
                Mathf.RoundToInt(heightToUse * (_referencePadding.top / _referenceSize.y)),
                Mathf.RoundToInt(heightToUse * (_referencePadding.bottom / _referenceSize.y))
            );
        }
    }
}
