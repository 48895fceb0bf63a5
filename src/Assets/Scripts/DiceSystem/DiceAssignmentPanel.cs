/*
 * UI panel for the dice-assignment phase. It slides in from above when shown, slides out and then
 * destroys itself when hidden, and its auto-assign button forwards to the scene's DiceController
 * if one exists.
 */
using UnityEngine;
using System.Collections;
using Selvefen;
using Selvefen.Animation;

namespace SolroRel.DiceSystem
{
	public class DiceAssignmentPanel : MonoBehaviour
	{
		protected RectTransform rectTransform;

		[SerializeField]
		[Header("Animation Curve")]
		protected AnimationCurve animCurve;

		const float _shownPosY = 26f;
		const float _hiddenPosY = 180f;

		private void Awake()
		{
			useGUILayout = false;

			rectTransform = GetComponent<RectTransform>();
			// The panel starts off-screen at the hidden Y, so ShowPanel can animate it down into
			// view.
			rectTransform.localPosition = new Vector3(0, _hiddenPosY, 0);
		}

		public void ShowPanel()
		{
			Animate.PositionY(rectTransform, _shownPosY, _shownPosY, 0.7f, 0.4f, animCurve);
		}

		public void HidePanel()
		{
			Animate.PositionY(rectTransform, _hiddenPosY, _hiddenPosY, 0.5f, 0f, animCurve);
			// The destroy delay equals the 0.5 passed to the slide-out, and an end-of-frame wait
			// follows, so the panel is removed only after that time.
			StartCoroutine(DestroySelf(0.5f));
		}

		public void AutoAssignButtonPressed()
		{
			DiceController diceController = FindObjectOfType<DiceController>();
			if(diceController)
			{
				diceController.AutoAssignDice();
			}
		}

		IEnumerator DestroySelf(float delay)
		{
			if(delay > 0)
			{
				yield return new WaitForSeconds(delay);
			}
			yield return new WaitForEndOfFrame();
			Destroy(gameObject);
		}
	}
}
