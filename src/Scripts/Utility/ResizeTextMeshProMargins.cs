/*
 * Sets TextMeshPro text margins as fractions of the parent rect's size and recomputes them
 * whenever this element's rect changes. The cached parent is replaced when the transform is moved
 * to a new parent.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnitCard.Utility
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    [ExecuteInEditMode]
    public class ResizeTextMeshProMargins : UIBehaviour
    {
        private RectTransform _parentRectTransform;
        private TextMeshProUGUI _textMeshProItem;

        [SerializeField]
        private Vector2 _parentReferenceSize = Vector2.one;

        [SerializeField]
        private Vector4 _referenceMargins = Vector4.one;

        protected override void OnEnable()
        {
            base.OnEnable();

            _parentRectTransform = transform.parent.transform as RectTransform;
            _textMeshProItem = GetComponent<TextMeshProUGUI>();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            if (_textMeshProItem == null)
            {
                _textMeshProItem = GetComponent<TextMeshProUGUI>();
            }

            if (_parentRectTransform == null)
            {
                _parentRectTransform = transform.parent.transform as RectTransform;
            }

            _textMeshProItem.margin = CalculateMargins();
        }

        protected override void OnTransformParentChanged()
        {
            base.OnTransformParentChanged();

            _parentRectTransform = transform.parent.transform as RectTransform;
        }

        private Vector4 CalculateMargins()
        {
            // The reference margins are read as left, right, top, bottom (x, y, z, w) and
            // reordered into TextMeshPro's left, top, right, bottom order. Horizontal margins
            // scale with the parent's width and vertical margins with its height. With a parent
            // reference of 100×200 and a reference left margin of 10, a 300-wide parent gives 300
            // × 0.1 = 30.
            return new Vector4(
                    _parentRectTransform.rect.width * (_referenceMargins.x / _parentReferenceSize.x),
                    _parentRectTransform.rect.height * (_referenceMargins.z / _parentReferenceSize.y),
                    _parentRectTransform.rect.width * (_referenceMargins.y / _parentReferenceSize.x),
                    _parentRectTransform.rect.height * (_referenceMargins.w / _parentReferenceSize.y)
                );
        }
    }
}
