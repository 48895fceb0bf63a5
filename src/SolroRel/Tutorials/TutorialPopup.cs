/*
 * Popup tutorial made of child TutorialPopupSlide pages, shown one at a time with next, back and
 * ready buttons. Start collects the slides and shows the first one. Activation scales the popup in
 * and then fades in the optional background. Deactivation scales the popup out and destroys its
 * game object. ClosePopup deactivates the popup and, when configured to, sets the game's victory
 * state.
 */
using System.Collections;
using SolroRel.TileObjectives;
using Selvefen.Animation;
using UnityEngine;

namespace SolroRel.Tutorials
{
	public class TutorialPopup : TutorialScript
	{
		[Header("Completion Behaviour")]
		[SerializeField]
		private bool _triggerEncounterVictory;

		/// <remarks>Optional</remarks>
		[Header("Background")]
		[SerializeField]
		private CanvasGroup _background;

		[Header("Buttons")]
		[SerializeField]
		private GameObject _nextButton;

		[SerializeField]
		private GameObject _backButton;

		[SerializeField]
		private GameObject _readyButton;

		[Header("Animation Curve")]
		[SerializeField]
		private AnimationCurve _animationCurve;

		#region Instantiation and Destruction

		private void Start()
		{
			#region TutorialPopupSlide Setup

			// GetComponentsInChildren without arguments skips inactive objects, so a slide must be
			// active at Start to be collected.
			_slides = GetComponentsInChildren<TutorialPopupSlide>();
			SetSlideIndex(0);

			#endregion // End TutorialPopupSlide Setup
		}

		#endregion // End Instantiation and Destruction

		#region Activation and Deactivation

		public override void Activate()
		{
			if(active)
				return;

			base.Activate();

			#region Transition

			StartCoroutine(AnimateIn());

			#endregion // End Transition
		}

		public override void Deactivate()
		{
			if(!active)
				return;

			base.Deactivate();

			#region Transition
			
			StartCoroutine(AnimateOut());

			#endregion // End Transition
		}

		#endregion // End Activation and Deactivation

		#region Animation

		private IEnumerator AnimateIn()
		{
			// The scale grows from 0.001 to 1 over 0.24 seconds along the curve; the background
			// waits for that before fading in over another 0.24 seconds.
			transform.localScale = new Vector3(0.001f, 0.001f, 1f);

			Animate.Scale(transform, Vector3.one, 0.24f, 0f, _animationCurve);

			if(_background)
				_background.alpha = 0f;

			yield return new WaitForSeconds(0.24f);

			if(_background)
				Animate.Alpha(_background, 1f, 0.24f, 0f);
		}

		private IEnumerator AnimateOut()
		{
			transform.localScale = Vector3.one;
			Animate.Scale(transform, Vector3.zero, 0.2f, 0f, null);

			if(_background)
				_background.alpha = 0f;

			yield return new WaitForSeconds(0.2f);

			// Destroying after the wait lets the 0.2-second shrink finish first; every
			// deactivation ends with the popup destroyed.
			Destroy(gameObject);
		}

		#endregion // End Animation

		#region Slide Navigation

		private TutorialPopupSlide[] _slides = new TutorialPopupSlide[0];

		private int _currentSlideIndex;

		private void SetSlideIndex(int newIndex)
		{
			_currentSlideIndex = newIndex;

			for(int iSlide = 0; iSlide < _slides.Length; iSlide++)
			{
				_slides[iSlide].gameObject.SetActive(iSlide == _currentSlideIndex);
			}

			UpdateNavButtons();
		}

		private void UpdateNavButtons()
		{
			// With three slides, index 0 shows only Next, index 1 shows Next and Back, and index 2
			// shows Ready and Back.
			_readyButton.SetActive(_currentSlideIndex == _slides.Length - 1);
			_nextButton.SetActive(_currentSlideIndex < _slides.Length - 1);
			_backButton.SetActive(_currentSlideIndex > 0);
		}

		#endregion // End Slide Navigation

		#region Public Functions

		private void PopupCompleted()
		{
			// Deactivate starts the closing animation before the victory state is set.
			Deactivate();

			if(_triggerEncounterVictory)
			{
				GameController.Instance.SetVictoryState(VictoryState.Victory);
			}
		}

		public void ClosePopup()
		{
			PopupCompleted();
		}

		public void NextSlide()
		{
			SetSlideIndex(_currentSlideIndex + 1);
		}

		public void PreviousSlide()
		{
			SetSlideIndex(_currentSlideIndex - 1);
		}

		#endregion // End Public Functions
	}
}
