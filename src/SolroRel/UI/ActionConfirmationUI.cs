/*
 * Confirm and cancel buttons that float near a world position. Setup stores that position and the
 * two callbacks. On each camera move the buttons are reprojected to the screen. The first confirm
 * or cancel, from mouse, gamepad or button, runs its callback and closes the menu through the menu
 * controller, which ends in CloseAndDestroy. Camera subscriptions are paired between Awake and
 * OnDestroy.
 */
using SolroRel.CameraSystem;
using SolroRel.SFX;
using SolroRel.UI.Menus;
using UnityEngine;
using UnityEngine.UI;
using Selvefen.Animation;

namespace SolroRel.UI
{
    public class ActionConfirmationUI : MenuScript
	{
		[Header("Buttons")]
		[SerializeField]
		protected Button confirmButton;

		[SerializeField]
		protected Button cancelButton;

		[Header("Animate Curve")]
		[SerializeField]
		protected AnimationCurve curve;

		private ConfirmAction confirmAction;
		private CancelAction cancelAction;

		/// <summary>
		/// Cached once in Awake. Later projections use this camera even if Camera.main changes.
		/// </summary>
		private Camera _mainCamera;

		private Vector3 _worldAnchorPoint = default(Vector3);

		/// <summary>
		/// Never reset, so each instance handles exactly one confirm or cancel. Later presses are
		/// ignored.
		/// </summary>
		private bool _waitingForInput = true;

		public override GameSceneMenuID MenuID { get { return GameSceneMenuID.ActionConfirmation; } }

		protected override void Awake()
		{
			base.Awake();

			_mainCamera = Camera.main;

			SimpleCameraControls.OnCameraMoved += UpdateButtonPosition;
		}

		public void Setup(Vector3 anchorPoint, ConfirmAction confirmActionDelegate, CancelAction cancelActionDelegate)
		{
			_worldAnchorPoint = anchorPoint;
			confirmAction = confirmActionDelegate;
			cancelAction = cancelActionDelegate;

			// Positions the buttons right away, without waiting for the camera to move. The
			// transform argument is not used.
			UpdateButtonPosition(null);
		}

		public void ConfirmPressed()
		{
			if (!_waitingForInput) { return; }

			_waitingForInput = false;

			if (confirmAction != null)
			{
				confirmAction();
			}

			GameSceneMenuController.CloseMenu(this);
		}

		public void CancelPressed()
		{
			if (!_waitingForInput) { return; }

			_waitingForInput = false;

			if (cancelAction != null)
			{
				cancelAction();
			}

			GameSceneMenuController.CloseMenu(this);
		}

		private void UpdateButtonPosition(Transform cameraTransform)
		{
			// Inactive instances skip projection until a later camera move.
			if (!gameObject.activeSelf) { return; }

			Vector3 screenPoint = _mainCamera.WorldToScreenPoint(_worldAnchorPoint);
			// Shifts the buttons 64 pixels below the anchor. Screen y grows upward, so an anchor
			// projected to (400, 300) puts the buttons at (400, 236).
			screenPoint += new Vector3(0.0f, -64.0f, 0.0f);
			rectTransform.position = screenPoint;
		}

		public override void MousePrimaryPressed()
		{
			// Consume input from bleeding behind the UI - we've clicked a button for a reason.
		}

		public override void MouseSecondaryReleased(float holdTime)
		{
			// A right-click release anywhere acts as cancel.
			CancelPressed();
		}

		public override void GamepadConfirm()
		{
			ConfirmPressed();
		}

		public override void GamepadCancel()
		{
			CancelPressed();
		}

		public override void Show()
		{
			// Pops in from half size to full size over 0.18 seconds, following the inspector
			// curve.
			rectTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			Animate.Scale(rectTransform, Vector3.one, 0.18f, 0f, curve);
		}

		public override void Hide()
		{
		}

		public override void SetToNonInteractable()
		{
			// Do nothing!
		}

		public override void CloseAndDestroy()
		{
			// Destroys at once, with no exit animation. OnDestroy then removes the camera
			// subscription.
			Destroy(gameObject);
		}

		private void OnDestroy()
		{
			SimpleCameraControls.OnCameraMoved -= UpdateButtonPosition;
		}
	}
}
