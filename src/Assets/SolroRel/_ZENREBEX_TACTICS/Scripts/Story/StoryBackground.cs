/*
 * Fades a slide's background in when the slide starts, but only if _fadeIn is set. It reports
 * through OnStateChanged when that fade ends or when ForceShow cuts it short. The CanvasGroup on
 * the same object is found in Awake, and its alpha is the only thing this class changes;
 * AnimationIsComplete stays false for the length of the fade.
 */
using UnityEngine;
using System.Collections;

namespace SolroRel.Story
{
	public class StoryBackground : MonoBehaviour, IStoryElement
	{
		#region Serialized Fields

		[SerializeField, Header("On Start Behaviour")]
		private bool _fadeIn = false;

		#endregion


		#region Private / Protected Fields

	    private CanvasGroup _canvasGroup;

		private bool _transitioning = false;

		#endregion


		#region Public Fields

		public event StateChanged OnStateChanged;

		#endregion


		#region Public Properties

		public bool AnimationIsComplete
		{
			get { return !_transitioning; }
		}

		#endregion


		#region MonoBehaviour Methods

		private void Awake()
		{
			useGUILayout = false;
			_canvasGroup = GetComponent<CanvasGroup>();
		}

		#endregion


		#region Story Element Methods

		public void OnSlideStart(float duration)
		{
			if (_fadeIn)
			{
				StartCoroutine(AnimateIn(duration));
			}
		}

		private IEnumerator AnimateIn(float duration)
		{
			_transitioning = true;

			_canvasGroup.alpha = 0f;
			Selvefen.Animation.Animate.Alpha(_canvasGroup, 1f, duration);

			// Waits the same duration given to the alpha tween, so the flag clears and the event
			// fires when the fade should be done.
			yield return new WaitForSeconds(duration);

			_transitioning = false;

			if (OnStateChanged != null)
			{
				OnStateChanged();
			}
		}

		public void OnSlideEnd(float duration)
		{}

		public void ForceShow()
		{
			if (_fadeIn)
			{
				Selvefen.Animation.Animate.StopAllAnimationsForObject(_canvasGroup.gameObject);
				_canvasGroup.alpha = 1f;
				_transitioning = false;

				if (OnStateChanged != null)
				{
					OnStateChanged();
				}
			}
		}

		public void Reset()
		{
			_canvasGroup.alpha = 1f;
			_transitioning = false;
		}

		#endregion
	}
}
