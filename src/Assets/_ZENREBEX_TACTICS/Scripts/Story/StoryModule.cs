/*
 * Runs a sequence of story slides found among its children, all hidden in Awake, showing them one
 * at a time; at the end it raises OnStoryModuleCompleted and destroys itself. Slide changes run as
 * coroutines that set _transitioning, and every public navigation call is ignored while it is set.
 * The forward, back and skip buttons are hidden at the start of each transition. They come back,
 * set to suit the slide, when that slide reports through SlideHasFinishedAnimating that it is
 * fully shown. Mouse input reaches the current slide through the menu wrapper that Start asks the
 * menu controller to show.
 */
using UnityEngine;
using System.Collections;
using Selvefen.Animation;

using SolroRel.UI;
using SolroRel.UI.Menus;

namespace SolroRel.Story
{
	public class StoryModule : MonoBehaviour
	{
		#region Constants

		const float BG_FADE_IN = 0.33f;
		const float ACTOR_DELAY = 0.33f;
		const float ACTOR_FADE_IN = 0.33f;
		const float DIALOG_FADE_IN = 0.33f;
		const float NAV_FADE_IN = 0.5f;

		const float SLIDE_EXIT_DURATION = 0.33f;

		#endregion


		#region Serialized Fields

		[SerializeField, Header("Navigation Buttons")]
		private GameObject _forwardButton;

		[SerializeField]
		private GameObject _backwardButton;

		[SerializeField]
		private GameObject _skipButton;

		[SerializeField]
		private CanvasGroup _navButtonsCanvasGroup;

		#endregion


		#region Private / Protected Fields

		StorySlideScript[] _storySlides = new StorySlideScript[] {};

		StorySlideScript _currentSlide;
		/// <summary>
		/// -1 means no slide has been shown yet, so the first ShowNextSlide goes to index 0.
		/// </summary>
		int _currentSlideIndex = -1;

		bool _transitioning = false;

		#endregion


		#region Public Fields

		public event StoryModuleCompleted OnStoryModuleCompleted;

		#endregion


		#region MonoBehaviour Methods

		private void Awake()
		{
			useGUILayout = false;
			_storySlides = GetComponentsInChildren<StorySlideScript>(true);

			for (int i = 0; i < _storySlides.Length; i++)
			{
				_storySlides[i].gameObject.SetActive(false);
			}
		}

		private void Start()
		{
			GameSceneMenuController.Instance.ShowMenu(GameSceneMenuID.StoryModuleWrapper, true);
		}

		#endregion


		#region Public Methods

		public void ShowNextSlide()
		{
			if (_transitioning)
			{
				return;
			}
			ShowSlideByIndex(_currentSlideIndex + 1);
		}

		public void ShowPreviousSlide()
		{
			if (_transitioning)
			{
				return;
			}
			ShowSlideByIndex(_currentSlideIndex - 1);
		}

		public void ShowSlideByIndex(int index)
		{
			if (_transitioning)
			{
				return;
			}

			_currentSlideIndex = index;
			// Negative indexes clamp to 0, while an index at or past the end finishes the module,
			// so ShowNextSlide on the last slide completes it.
			if (_currentSlideIndex < 0)
			{
				_currentSlideIndex = 0;
			}

			if (_currentSlideIndex < _storySlides.Length)
			{
				StartCoroutine(TransitionToNextSlide(_storySlides[_currentSlideIndex]));
			}
			else
			{
				StartCoroutine(StoryModuleComplete());
			}
		}

		private IEnumerator TransitionToNextSlide(StorySlideScript nextSlide)
		{
			_transitioning = true;
			HideNavigationButtons();

			if (_currentSlide != null)
			{
				_currentSlide.ExitSlide(SLIDE_EXIT_DURATION);

				yield return new WaitForSeconds(SLIDE_EXIT_DURATION);

				ClearCurrentSlide();
			}

			SetCurrentSlide(nextSlide);
			_currentSlide.EnterSlide(BG_FADE_IN, ACTOR_DELAY, ACTOR_FADE_IN, DIALOG_FADE_IN);

			// Covers the slide's whole entry: 0.33 + 0.33 + 0.165 + 0.33 = 1.155 s. That is when
			// the dialog fade, started at 0.825 s, ends, so navigation stays locked until the
			// dialog is fully in.
			float duration = BG_FADE_IN + ACTOR_DELAY + (ACTOR_FADE_IN * 0.5f) + DIALOG_FADE_IN;

			yield return new WaitForSeconds(duration);

			_transitioning = false;
		}

		private void SetCurrentSlide(StorySlideScript slide)
		{
			_currentSlide = slide;
			_currentSlide.gameObject.SetActive(true);
		}

		private void ClearCurrentSlide()
		{
			StorySlideScript slide = _currentSlide;
			_currentSlide = null;
			// Reset makes the slide's elements visible and sets its state to Inactive before the
			// object is turned off, so the slide can be entered again later.
			slide.Reset();
			slide.gameObject.SetActive(false);
		}

		public void ForceShowSlideByIndex(int index)
		{
			if (_transitioning)
			{
				return;
			}

			_currentSlideIndex = index;
			if (_currentSlideIndex < 0)
			{
				_currentSlideIndex = 0;
			}

			if (_currentSlideIndex < _storySlides.Length)
			{
				// Swaps slides at once, with no exit animation and no _transitioning lock; the
				// forced slide still reports through SlideHasFinishedAnimating, which turns the
				// buttons on.
				if (_currentSlide != null)
				{
					ClearCurrentSlide();
				}
				SetCurrentSlide(_storySlides[_currentSlideIndex]);
				_currentSlide.ForceShowSlide();
			}
			else
			{
				StartCoroutine(StoryModuleComplete());
			}
		}

		public void SkipStoryModule()
		{
			if (_transitioning)
			{
				return;
			}

			// The search starts at the current slide itself. With slides skippable, skippable,
			// unskippable and current index 0, it returns 2, and slide 2 is forced into view; if
			// no unskippable slide is left, the module completes.
			int nextUnskippableSlideIndex = GetNextUnskippableSlideIndex(_currentSlideIndex);

			if (nextUnskippableSlideIndex > -1)
			{
				ForceShowSlideByIndex(nextUnskippableSlideIndex);
			}
			else
			{
				StartCoroutine(StoryModuleComplete());
			}
		}

		private int GetNextUnskippableSlideIndex(int startingIndex)
		{
			for (int i = startingIndex; i < _storySlides.Length; i++)
			{
				if (!_storySlides[i].CanBeSkipped)
				{
					return i;
				}
			}

			return -1;
		}

		private IEnumerator StoryModuleComplete()
		{
			_transitioning = true;
			HideNavigationButtons();

			GameSceneMenuController.CloseMenu(GameSceneMenuID.StoryModuleWrapper);

			if (_currentSlide != null)
			{
				_currentSlide.ExitSlide(SLIDE_EXIT_DURATION);

				yield return new WaitForSeconds(SLIDE_EXIT_DURATION);

				_currentSlide.gameObject.SetActive(false);
				_currentSlide = null;
			}

			if (OnStoryModuleCompleted != null)
			{
				OnStoryModuleCompleted();
			}
			else
			{
				Debug.LogWarning(string.Format("Warning! Story Module ({0}) completed without any listeners!", name));
			}
			// Listeners are dropped after the single raise so the event fires once, and the object
			// is destroyed right after.
			OnStoryModuleCompleted = null;

			_transitioning = false;
			Destroy(gameObject);
		}

		public void SlideHasFinishedAnimating(StorySlideScript slide)
		{
			// A report from any slide other than the current one is ignored, so it cannot set the
			// buttons for the wrong slide.
			if (slide != _currentSlide)
			{
				return;
			}

			UpdateNavigationButtons();
		}

		private void UpdateNavigationButtons()
		{
			if (_currentSlide == null)
			{
				return;
			}

			if (_forwardButton)
			{
				_forwardButton.SetActive(_currentSlide.ShowNavigationButtons);
			}

			if (_backwardButton)
			{
				// The back button needs both the slide's navigation flag and
				// CanBackUpToPreviousSlide; on slide 3 with slide 2 unskippable, it stays hidden.
				_backwardButton.SetActive(_currentSlide.ShowNavigationButtons && CanBackUpToPreviousSlide());
			}

			if (_skipButton)
			{
				_skipButton.SetActive(_currentSlide.CanBeSkipped);
			}

			if (_navButtonsCanvasGroup)
			{
				// Any running fade on the group is stopped first, so an older animation does not
				// compete with the new fade to full alpha over NAV_FADE_IN.
				Animate.StopAllAnimationsForObject(_navButtonsCanvasGroup.gameObject);
				Animate.Alpha(_navButtonsCanvasGroup, 1f, NAV_FADE_IN);
			}
		}

		private void HideNavigationButtons()
		{
			if (_forwardButton)
			{
				_forwardButton.SetActive(false);
			}

			if (_backwardButton)
			{
				_backwardButton.SetActive(false);
			}

			if (_skipButton)
			{
				_skipButton.SetActive(false);
			}

			if (_navButtonsCanvasGroup)
			{
				Animate.StopAllAnimationsForObject(_navButtonsCanvasGroup.gameObject);
				_navButtonsCanvasGroup.alpha = 0f;
			}
		}

		bool CanBackUpToPreviousSlide()
		{
			if (_currentSlideIndex <= 0)
			{
				return false;
			}

			if (!_storySlides[_currentSlideIndex - 1].CanBeSkipped)
			{
				return false;
			}

			return true;
		}

		#endregion


		#region Input Events

		public virtual void MousePrimaryPressed()
		{
			if (_currentSlide)
			{
				_currentSlide.MousePrimaryPressed();
			}
		}

		public virtual void MousePrimaryReleased()
		{
			if (_currentSlide)
			{
				_currentSlide.MousePrimaryReleased();
			}
		}

		public virtual void MouseSecondaryPressed()
		{
			if (_currentSlide)
			{
				_currentSlide.MouseSecondaryPressed();
			}
		}

		public virtual void MouseSecondaryReleased()
		{
			if (_currentSlide)
			{
				_currentSlide.MouseSecondaryReleased();
			}
		}

		public virtual void KeyboardEscape()
		{}

		public virtual void GamepadConfirm()
		{}

		public virtual void GamepadCancel()
		{}

		public virtual void Navigation(NavDir navDir, Vector2 axisInput)
		{}

		#endregion
	}
}
