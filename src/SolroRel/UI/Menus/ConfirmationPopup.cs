/*
 * A modal yes/no popup. Setup sets the text and adds the confirm and cancel callbacks. Show fades
 * and scales the box in. Confirm or Cancel, including from a gamepad, runs the matching callback,
 * plays a sound and closes through the menu controller. ActionCompleted empties both events, so
 * callbacks from one use do not carry into the next Setup. Closing hides over 0.3 seconds and then
 * destroys.
 */
using SolroRel.SFX;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.UI.Menus
{
	public class ConfirmationPopup : MenuScript
	{
		[Header("Main Components")]
		[SerializeField]
		private RectTransform _confirmBoxTransform;

		[SerializeField]
		private TextMeshProUGUI _displayText;

		[SerializeField]
		public CanvasGroup confirmBoxCanvasGroup;

		[SerializeField]
		public CanvasGroup backgroundCanvasGroup;

		[SerializeField]
		public Button confirmButton;

		[SerializeField]
		public Button cancelButton;

		public override GameSceneMenuID MenuID { get { return GameSceneMenuID.ConfirmationPopup; } }

		/// <summary>
		/// Callbacks are added with +=. Calling Setup twice before confirming makes both added
		/// delegates run on one press.
		/// </summary>
		private event ConfirmAction _confirmAction;

		private event CancelAction _cancelAction;

		protected override void Awake()
		{
			base.Awake();
		}

		public void Setup(GameSceneMenuController menuController, string displayText, ConfirmAction confirmActionDelegate, CancelAction cancelActionDelegate)
		{
			this.menuController = menuController;

			_displayText.text = displayText;

			_confirmAction += confirmActionDelegate;
			_cancelAction += cancelActionDelegate;
		}

		#region Menu Implementation

		public override void Show()
		{
			active = true;
			// The fade runs alongside the interactivity switch, so the box can be clicked while it
			// is still fading in.
			AnimateIn(0.3f);
			SetInteractable(true);
		}

		public override void Hide()
		{
			active = false;
			AnimateOut(0.3f);
			// The 0.3 second delay matches the AnimateOut duration, so input is cut off only once
			// the fade is finished.
			StartCoroutine(SetInactive(0.3f));
		}

		public override void SetToNonInteractable()
		{
		}

		public override void CloseAndDestroy()
		{
			Hide();
			// Hide runs first so the popup animates out within the same 0.3 seconds before it is
			// destroyed.
			StartCoroutine(DestroySelfAfterDelay(0.3f));
		}

		#endregion // Menu Implementation

		#region Animation, Scaling and Hide

		//The menu gets a bit of scaling on it, fading in and out. 
		private void AnimateIn(float duration)
		{
			confirmBoxCanvasGroup.alpha = 0;
			backgroundCanvasGroup.alpha = 0;
			Selvefen.Animation.Animate.Alpha(confirmBoxCanvasGroup, 1, duration);
			Selvefen.Animation.Animate.Alpha(backgroundCanvasGroup, 1, duration);
			// Starts at 60% size and grows to full size while the alpha rises from 0 to 1.
			_confirmBoxTransform.localScale = 0.6f * Vector3.one;
			Selvefen.Animation.Animate.Scale(_confirmBoxTransform, Vector3.one, duration);
		}

		private void AnimateOut(float duration)
		{
			Selvefen.Animation.Animate.Alpha(confirmBoxCanvasGroup, 0, duration);
			Selvefen.Animation.Animate.Alpha(backgroundCanvasGroup, 0, duration);
			Selvefen.Animation.Animate.Scale(_confirmBoxTransform, 0.6f * Vector3.one, duration);
		}

		//After the menu has faded out, set all these values to where things are pretty much invisible.
		private IEnumerator SetInactive(float delay)
		{
			if (delay > 0.0f)
			{
				yield return new WaitForSeconds(delay);
			}

			confirmBoxCanvasGroup.alpha = 0;
			backgroundCanvasGroup.alpha = 0;
			SetInteractable(false);
		}

		private void SetInteractable(bool interactable)
		{
			confirmBoxCanvasGroup.interactable      = interactable;
			confirmBoxCanvasGroup.blocksRaycasts    = interactable;
			// The background only blocks raycasts, which keeps clicks from reaching what is behind
			// it. Only the box takes the interactable flag.
			backgroundCanvasGroup.blocksRaycasts    = interactable;
		}

		#endregion // Animation, Scaling and Hide

		#region Events and Delegates

		public void Confirm()
		{
			if (_confirmAction != null)
			{
				_confirmAction();
			}
			// The sound plays after the callback, whether or not any callback was set.
			AudioController.PlaySoundEffect(SoundEffectID.ConfirmAction, Vector3.zero, 0.0f);
			ActionCompleted();
		}

		public void Cancel()
		{
			if (_cancelAction != null)
			{
				_cancelAction();
			}
			AudioController.PlaySoundEffect(SoundEffectID.CancelAction, Vector3.zero, 0.0f);
			ActionCompleted();
		}

		// Cleanup.
		private void ActionCompleted()
		{
			// Cleared before closing, so a second press cannot run the callbacks again.
			_confirmAction = null;
			_cancelAction = null;
			GameSceneMenuController.CloseMenu(this);
		}

		#endregion // Events and Delegates


		#region Gamepad

		public override void GamepadConfirm()
		{
			Confirm();
		}

		public override void GamepadCancel()
		{
			Cancel();
		}

		#endregion // Gamepad

		private void OnDestroy()
		{

		}
	}
}
