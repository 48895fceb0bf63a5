/*
 * Rotates a RectTransform by _rotation degrees and sizes it to the largest rect that still fits
 * inside its parent's rect plus offsets. The result keeps the parent's width-to-height ratio, or
 * its transpose when _swapHeightAndWidth is set. It acts as a layout self-controller, and its
 * tracker drives all RectTransform properties from OnEnable until OnDisable.
 * SetRectTransformValues does the work on every Update, on each layout pass and after a parent
 * change. It recomputes the size with CalculateItemSize and resets anchors, pivot, position and
 * scale to centered values.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ReusableScripts.UGUI
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public class FitRotatingRectTransform : UIBehaviour, ILayoutSelfController
    {
        /// <summary>
        /// Added to the parent's height, and _widthOffset to its width, before fitting.
        /// </summary>
        [SerializeField]
        private float _heightOffset;

        private RectTransform _parentRectTransform;

        private RectTransform _rectTransform;
        private DrivenRectTransformTracker _rectTransformTracker = new DrivenRectTransformTracker();

        [SerializeField]
        private float _rotation;

        /// <summary>
        /// When set, 90 degrees is taken off the angle used for fitting and the computed width and
        /// height are swapped.
        /// </summary>
        [SerializeField]
        private bool _swapHeightAndWidth;

        [SerializeField]
        private float _widthOffset;

        protected override void OnDisable()
        {
            base.OnDisable();
            _rectTransformTracker.Clear();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            _rectTransform = GetComponent<RectTransform>();
            _parentRectTransform = transform.parent.GetComponent<RectTransform>();

            _rectTransformTracker.Add(
                gameObject,
                _rectTransform,
                DrivenTransformProperties.All
            );
        }

        protected override void OnTransformParentChanged()
        {
            base.OnTransformParentChanged();
            // Clearing the cache makes SetRectTransformValues look up the new parent before
            // sizing.
            _parentRectTransform = null;
            SetRectTransformValues();
        }

        private Vector2 CalculateItemSize()
        {
            // The angle is folded into 0 to 90 degrees, because the bounding box depends only on
            // the absolute sine and cosine. Examples: 135 becomes 45 (180 − 135), 225 becomes 45
            // (225 − 180) and 315 becomes 45 (360 − 315).
            float radianRotation = Mathf.Abs((_rotation - (_swapHeightAndWidth ? 90 : 0)) % 360) * Mathf.Deg2Rad;

            if (radianRotation <= Mathf.PI && radianRotation > Mathf.PI / 2)
            {
                radianRotation = Mathf.PI - radianRotation;
            }
            else if (radianRotation <= 3 * (Mathf.PI / 2) && radianRotation > Mathf.PI)
            {
                radianRotation = radianRotation - Mathf.PI;
            }
            else if (radianRotation <= 2 * Mathf.PI && radianRotation > 3 * (Mathf.PI / 2))
            {
                radianRotation = 2 * Mathf.PI - radianRotation;
            }

            float parentWidth = _parentRectTransform.rect.width + _widthOffset;
            float parentHeight = _parentRectTransform.rect.height + _heightOffset;

            // With item width w = h·W/H, the rotated bounding-box height is w·sinθ + h·cosθ;
            // setting it to H gives h = H²/(W·sinθ + H·cosθ). Likewise, the box width w·cosθ +
            // h·sinθ = W gives widthLimitedSize. Example with W=200, H=100, θ=90°: 10000/200 = 50
            // and 20000/100 = 200, so the height is 50 and the width is 100.
            float heightLimitedSize = Mathf.Pow(parentHeight, 2) / ((parentWidth * Mathf.Sin(radianRotation)) + (parentHeight * Mathf.Cos(radianRotation)));
            float widthLimitedSize = (parentHeight * parentWidth) / ((parentWidth * Mathf.Cos(radianRotation)) + (parentHeight * Mathf.Sin(radianRotation)));

            float actualItemSize = Mathf.Min(heightLimitedSize, widthLimitedSize);

            // The width follows from the height so the parent's ratio is kept.
            float itemWidth = (actualItemSize * parentWidth) / parentHeight;

            return new Vector2(itemWidth, actualItemSize);
        }

        /// <summary>
        /// Runs every frame, also in the editor because of ExecuteInEditMode.
        /// </summary>
        private void Update()
        {
            SetRectTransformValues();
        }

        private void SetRectTransformValues()
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            if (_parentRectTransform == null)
            {
                _parentRectTransform = transform.parent.GetComponent<RectTransform>();
            }

            _rectTransform.localRotation = Quaternion.Euler(0, 0, _rotation);

            if (!_swapHeightAndWidth)
            {
                _rectTransform.sizeDelta = CalculateItemSize();
            }
            else
            {
                Vector2 itemSize = CalculateItemSize();
                _rectTransform.sizeDelta = new Vector2(itemSize.y, itemSize.x);
            }

            // Centered anchors and pivot with zero position make the rotation turn about the
            // parent's center, which the fit formula assumes.
            _rectTransform.anchoredPosition = Vector2.zero;

            _rectTransform.anchorMax = Vector2.one * 0.5f;
            _rectTransform.anchorMin = Vector2.one * 0.5f;

            _rectTransform.localScale = Vector3.one;
            _rectTransform.pivot = Vector2.one * 0.5f;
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
