/*
 * Turns this element a quarter turn (clockwise when flipped) and sizes it to the parent's height
 * by width, centered on the parent, so the rotated element covers the parent exactly. It reapplies
 * these values on both layout passes and whenever its own dimensions change. The tracker marks
 * size, position, rotation and anchors as driven while the component is enabled and releases them
 * on disable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnitCard.Utility
{
    [ExecuteInEditMode]
    public class FitVerticalItem : UIBehaviour, ILayoutSelfController
    {
        [SerializeField]
        private bool _flipHorizontal;

        private RectTransform _parentRectTransform;

        private RectTransform _rectTransform;
        private DrivenRectTransformTracker _rectTransformTacker = new DrivenRectTransformTracker();

        protected override void OnDisable()
        {
            base.OnDisable();

            _rectTransformTacker.Clear();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            _rectTransform = GetComponent<RectTransform>();
            _parentRectTransform = transform.parent.GetComponent<RectTransform>();

            _rectTransformTacker.Add(
                gameObject,
                _rectTransform,
                DrivenTransformProperties.SizeDelta
            );

            _rectTransformTacker.Add(
                gameObject,
                _rectTransform,
                DrivenTransformProperties.AnchoredPosition
            );

            _rectTransformTacker.Add(
                gameObject,
                _rectTransform,
                DrivenTransformProperties.Rotation
            );

            _rectTransformTacker.Add(
                gameObject,
                _rectTransform,
                DrivenTransformProperties.AnchorMax
            );

            _rectTransformTacker.Add(
                gameObject,
                _rectTransform,
                DrivenTransformProperties.AnchorMin
            );
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            SetRectTransformValues();
        }

        private void SetRectTransformValues()
        {
            // Only the parent is fetched here if unset; _rectTransform is not, so OnEnable or the
            // dimension callback must have cached it first.
            if (_parentRectTransform == null)
            {
                _parentRectTransform = transform.parent as RectTransform;
            }

            _rectTransform.localRotation = Quaternion.Euler(0, 0, _flipHorizontal ? -90 : 90);

            // Width and height are swapped because of the quarter turn. For example, a 100×300
            // parent gives a size of 300×100, which covers the parent after rotation.
            _rectTransform.sizeDelta = new Vector2(_parentRectTransform.rect.height, _parentRectTransform.rect.width);
            _rectTransform.anchoredPosition = Vector2.zero;
            // With both anchors at the parent's center and a zero anchored position, sizeDelta is
            // the full size, so the rect stays centered around its rotation.
            _rectTransform.anchorMax = Vector2.one * 0.5f;
            _rectTransform.anchorMin = Vector2.one * 0.5f;
        }

        public void SetLayoutHorizontal()
        {
            SetRectTransformValues();
        }

        public void SetLayoutVertical()
        {
            SetRectTransformValues();
        }
    }
}
