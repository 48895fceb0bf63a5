using Selvefen.Animation;
using UnityEngine;

namespace Selvefen.DiceRoller
{
	/// <summary>
	/// The dock holding the unit cards on the game screen. It slides in with the dice tray and back out after the dice phase.
	/// </summary>
	public class UnitCardDock : MonoBehaviour
	{
		[Header("Anchored Positions")]
		[SerializeField]
		private Vector2 _inPosition;
		[SerializeField]
		private Vector2 _outPosition;

		private RectTransform _rectTransform;

		private void Awake()
		{
			useGUILayout = false;

			_rectTransform = GetComponent<RectTransform>();
		}

		public void AnimateIn(float duration)
		{
			Animate.AnchoredPosition(_rectTransform, _inPosition, duration);
		}

		public void AnimateOut(float duration)
		{
			Animate.AnchoredPosition(_rectTransform, _outPosition, duration);
		}
	}
}
