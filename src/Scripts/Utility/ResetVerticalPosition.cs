/*
 * Sets this element's vertical anchored position as a fixed fraction of its own width, so it stays
 * at the same relative height when rescaled. Only the Y position is registered as driven, so X
 * stays editable and is preserved.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnitCard.Utility
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public class ResetVerticalPosition : UIBehaviour
    {
        [SerializeField]
        private float _referenceWidth;

        [SerializeField]
        private float _referenceYPosition;

        private RectTransform _rectTransform;
        private DrivenRectTransformTracker _rectTransformDriver;

        protected override void OnDisable()
        {
            base.OnDisable();

            _rectTransformDriver.Clear();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            _rectTransform = GetComponent<RectTransform>();
            _rectTransformDriver = new DrivenRectTransformTracker();

            _rectTransformDriver.Add(
                    gameObject,
                    _rectTransform,
                    DrivenTransformProperties.AnchoredPositionY
                );
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            // With a reference width of 200 and a reference Y of 50, a 400-wide rect is placed at
            // Y = 400 × 0.25 = 100. Both references default to zero, so a nonzero reference width
            // must be set.
            _rectTransform.anchoredPosition = new Vector2(_rectTransform.anchoredPosition.x, _rectTransform.rect.width * (_referenceYPosition / _referenceWidth));
        }
    }
}
