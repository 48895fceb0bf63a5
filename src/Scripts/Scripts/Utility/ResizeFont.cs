/*
 * Scales a TextMeshPro font size with the width of this element's rect, so text keeps a fixed
 * size-to-width ratio in edit mode as well as play mode. Components are cached on enable and
 * fetched again if the dimension callback finds them unset.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnitCard.Utility
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    [ExecuteInEditMode]
    public class ResizeFont : UIBehaviour
    {
        [SerializeField]
        private float _referenceFontSize = 50f;

        [SerializeField]
        private float _referenceWidth = 100f;

        private RectTransform _rectTransform;
        private TextMeshProUGUI _textMeshProItem;

        protected override void OnEnable()
        {
            base.OnEnable();

            _textMeshProItem = GetComponent<TextMeshProUGUI>();
            _rectTransform = GetComponent<RectTransform>();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            if (_textMeshProItem == null)
            {
                _textMeshProItem = GetComponent<TextMeshProUGUI>();
            }

            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            // Font size is the rect width times the reference ratio; with the defaults of 50 and
            // 100, a 240-wide rect gives 240 × 0.5 = 120.
            _textMeshProItem.fontSize = _rectTransform.rect.width * (_referenceFontSize / _referenceWidth);
        }
    }
}
