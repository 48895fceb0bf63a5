/*
 * Shows a tooltip for an action dice face and reveals a canvas group while the pointer is over
 * this element. The face is set from outside through SetActionDiceFace.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SolroRel.UI.UnitUI
{
	public class UICardActionDiceDisplay : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		private ActionDiceFace _actionDiceFace;

		[SerializeField]
		private CanvasGroup _canvasGroup;

		private bool _mouseOver = false;

		private void Start()
		{
			_canvasGroup.alpha = 0;
		}

		public void SetActionDiceFace(ActionDiceFace actionDiceFace)
		{
			_actionDiceFace = actionDiceFace;
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			// A None face never shows a tooltip or sets _mouseOver, so the matching exit call also
			// returns early.
			if (_mouseOver || _actionDiceFace == ActionDiceFace.None)
			{
				return;
			}

			_mouseOver = true;

			Tooltips.ShowTooltip(_actionDiceFace, Vector3.zero);

			_canvasGroup.alpha = 1;
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			if (!_mouseOver)
			{
				return;
			}

			_mouseOver = false;

			Tooltips.Clear();

			_canvasGroup.alpha = 0;
		}
	}
}
