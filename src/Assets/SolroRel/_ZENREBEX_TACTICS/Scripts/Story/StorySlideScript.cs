/*
 * Drives one story slide through the states Inactive, AnimatingIn, Active and AnimatingOut,
 * passing each step to the backgrounds, actors and dialog box found under it. Entry and exit run
 * as coroutines with timed waits, while ForceShowSlide cancels those and jumps straight to Active.
 * Reaching Active by either route calls StoryModule.SlideHasFinishedAnimating, so the module can
 * show its navigation buttons. Mouse input goes to an optional PartySplitController only while the
 * slide is Active; a primary press during the entry animation forces the slide fully shown
 * instead.
 */
using UnityEngine;
using System.Collections;

namespace SolroRel.Story
{
	public class StorySlideScript : MonoBehaviour
	{
		#region Serialized Fields

		[SerializeField, Header("Slide Behaviour")]
		private bool _canBeSkipped = true;

		[SerializeField]
		private bool _showNavigationButtons = true;

		#endregion


		#region Private / Protected Fields

		private StoryModule _storyModule;
		private DialogBoxBase _dialogBox;
		private PartySplitController _partySplitController;

		private StoryBackground[] _backgroundElements = new StoryBackground[] {};
		private ActorScript[] _actors = new ActorScript[] {};

		private StorySlideState _currentState = StorySlideState.Inactive;

		#endregion

		#region Public Fields

		public bool CanBeSkipped
		{
			get { return _canBeSkipped; }
		}

		public bool ShowNavigationButtons
		{
			get { return _showNavigationButtons; }
		}

		#endregion


		#region MonoBehaviour Methods

		private void Awake()
		{
			useGUILayout = false;
			_storyModule = GetComponentInParent<StoryModule>();
			// Passing true also collects components on inactive children, so elements that start
			// disabled still take part in every enter, exit, force-show and reset.
			_backgroundElements = GetComponentsInChildren<StoryBackground>(true);
			_actors = GetComponentsInChildren<ActorScript>(true);
			_dialogBox = GetComponentInChildren<DialogBoxBase>(true);
			_partySplitController = GetComponentInChildren<PartySplitController>(true);
		}

		#endregion


		#region Public Methods

		public void EnterSlide(float backgroundFadeIn, float delay, float actorFadeIn, float dialogFadeIn)
		{
			// Enter calls made while the slide is entering or already shown are ignored, so a
			// second coroutine cannot restart the fades.
			if (_currentState == StorySlideState.Active || _currentState == StorySlideState.AnimatingIn)
			{
				return;
			}

			StartCoroutine(AnimateIn(backgroundFadeIn, delay, actorFadeIn, dialogFadeIn));
		}

		private IEnumerator AnimateIn(float backgroundFadeIn, float delay, float actorFadeIn, float dialogFadeIn)
		{
			_currentState = StorySlideState.AnimatingIn;

			for (int i = 0; i < _backgroundElements.Length; i++)
			{
				_backgroundElements[i].OnSlideStart(backgroundFadeIn);
			}

			// Actors wait for the background fade plus the extra delay; with the module's values
			// that is 0.33 + 0.33 = 0.66 s before any actor starts.
			yield return new WaitForSeconds(backgroundFadeIn + delay);

			for (int i = 0; i < _actors.Length; i++)
			{
				_actors[i].OnSlideStart(actorFadeIn);
			}

			// The dialog box starts halfway through the actor fade, at 0.66 + 0.165 = 0.825 s with
			// the module's values. The slide counts as Active from then on, even though the
			// dialog's own fade is still running.
			yield return new WaitForSeconds(actorFadeIn * 0.5f);

			if (_dialogBox)
			{
				_dialogBox.OnSlideStart(dialogFadeIn);
			}

			_currentState = StorySlideState.Active;

			_storyModule.SlideHasFinishedAnimating(this);
		}

		public void ExitSlide(float duration)
		{
			if (_currentState == StorySlideState.Inactive || _currentState == StorySlideState.AnimatingOut)
			{
				return;
			}

			StartCoroutine(AnimateOut(duration));
		}

		private IEnumerator AnimateOut(float duration)
		{
			_currentState = StorySlideState.AnimatingOut;

			for (int i = 0; i < _backgroundElements.Length; i++)
			{
				_backgroundElements[i].OnSlideEnd(duration);
			}

			for (int i = 0; i < _actors.Length; i++)
			{
				_actors[i].OnSlideEnd(duration);
			}

			if (_dialogBox)
			{
				_dialogBox.OnSlideEnd(duration);
			}

			// Every element is told to end at once; the state returns to Inactive only after the
			// full duration.
			yield return new WaitForSeconds(duration);

			_currentState = StorySlideState.Inactive;
		}

		public void ForceShowSlide()
		{
			if (_currentState == StorySlideState.Active)
			{
				return;
			}

			// Stops a running AnimateIn so its later steps cannot fire after the slide has been
			// forced to Active.
			StopAllCoroutines();

			_currentState = StorySlideState.Active;

			for (int i = 0; i < _backgroundElements.Length; i++)
			{
				_backgroundElements[i].ForceShow();
			}

			for (int i = 0; i < _actors.Length; i++)
			{
				_actors[i].ForceShow();
			}

			if (_dialogBox)
			{
				_dialogBox.ForceShow();
			}

			_storyModule.SlideHasFinishedAnimating(this);
		}

		public void Reset()
		{
			_currentState = StorySlideState.Inactive;
			for (int i = 0; i < _backgroundElements.Length; i++)
			{
				_backgroundElements[i].Reset();
			}

			for (int i = 0; i < _actors.Length; i++)
			{
				_actors[i].Reset();
			}

			if (_dialogBox)
			{
				_dialogBox.Reset();
			}
		}

		#endregion


		#region Input Events

		public void MousePrimaryPressed()
		{
			// A click during the entry animation skips it; a click while AnimatingOut or Inactive
			// does nothing.
			if (_currentState == StorySlideState.AnimatingIn)
			{
				ForceShowSlide();
			}
			else if (_currentState == StorySlideState.Active)
			{
				if (_partySplitController)
				{
					_partySplitController.MousePrimaryPressed();
				}
			}
		}

		public void MousePrimaryReleased()
		{
			if (_currentState != StorySlideState.Active)
			{
				return;
			}

			if (_partySplitController)
			{
				_partySplitController.MousePrimaryReleased();
			}
		}

		public void MouseSecondaryPressed()
		{
			if (_currentState != StorySlideState.Active)
			{
				return;
			}

			if (_partySplitController)
			{
				_partySplitController.MouseSecondaryPressed();
			}
		}

		public void MouseSecondaryReleased()
		{
			if (_currentState != StorySlideState.Active)
			{
				return;
			}

			if (_partySplitController)
			{
				_partySplitController.MouseSecondaryReleased();
			}
		}

		public void KeyboardEscape()
		{}

		public void GamepadConfirm()
		{}

		public void GamepadCancel()
		{}

		public void Navigation(NavDir navDir, Vector2 axisInput)
		{}

		#endregion
	}
}
