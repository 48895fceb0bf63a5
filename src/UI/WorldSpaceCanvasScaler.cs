/*
 * While enabled, the RectTransform's scale and size are marked as driven. Two helpers size the
 * rect to _actualUnitySize times _pixelsPerUnit and scale it back to _actualUnitySize in world
 * units. Running SetSize and then SetRectScale gives a uniform scale of 1/_pixelsPerUnit.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace UI.Helper
{
    [ExecuteInEditMode]
    [RequireComponent(typeof (Canvas))]
    [RequireComponent(typeof (CanvasScaler))]
    public class WorldSpaceCanvasScaler : UIBehaviour
    {
        private Canvas _canvas;

        private CanvasScaler _canvasScaler;

        private RectTransform _rectTransform;

        private DrivenRectTransformTracker _rectTransformerTracker;

        [SerializeField] private Vector2 _actualUnitySize = Vector2.one;

        [SerializeField] private float _pixelsPerUnit = 1000f;

        #region Mono Behaviour


        protected override void OnDisable()
        {
            base.OnDisable();
			// Clearing the tracker releases the driven scale and size, so they become editable
			// again.
			_rectTransformerTracker.Clear();
        }
        
        // Use this for initialization
        protected override void OnEnable()
        {
            base.OnEnable();

            if(_canvas == null)
                _canvas = GetComponent<Canvas>();

            if (_canvasScaler == null)
                _canvasScaler = (CanvasScaler) GetComponent(typeof (CanvasScaler));

            if(_rectTransform == null)
                _rectTransform = (RectTransform) GetComponent(typeof (RectTransform));

            // A fresh tracker replaces the one from any earlier enable.
            _rectTransformerTracker = new DrivenRectTransformTracker();
            // Marking scale and sizeDelta as driven locks them against hand edits in the
            // inspector.
            _rectTransformerTracker.Add(gameObject, _rectTransform, DrivenTransformProperties.Scale);
            _rectTransformerTracker.Add(gameObject, _rectTransform,
                DrivenTransformProperties.SizeDelta);
        }

        #endregion Mono Behaviour


        private void SetRectScale()
        {
            // This divides by the current size, so a zero width or height yields infinity.
            float xRatio = _actualUnitySize.x / _rectTransform.sizeDelta.x;
            float yRatio = _actualUnitySize.y / _rectTransform.sizeDelta.y;

            // The smaller ratio keeps the aspect ratio and fits the rect inside the target box.
            // For example, a 2×1 target with sizeDelta 2000×1000 gives ratios 0.001 and 0.001, so
            // the scale is 0.001.
            float scale = Math.Min(xRatio, yRatio);

            _rectTransform.localScale = new Vector3(scale, scale, scale);
        }
        
        private void SetSize()
        {
            // For example, a 2×1 target at 1000 pixels per unit gives a sizeDelta of 2000×1000.
            float xSize = _actualUnitySize.x * _pixelsPerUnit;
            float ySize = _actualUnitySize.y * _pixelsPerUnit;

            _rectTransform.sizeDelta = new Vector2(xSize, ySize);
        }
        
    }
}
