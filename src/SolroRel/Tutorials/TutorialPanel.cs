/*
 * Shows a tutorial image with an optional confirm button. Show fills in the sprite and wires the
 * button to the given callback. Hide clears both, and Awake calls Hide so the panel starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.Tutorials
{
	public class TutorialPanel : MonoBehaviour
	{
		[SerializeField]
		private Image _tutorialImage;
		
		[SerializeField]
		private Button _confirmButton;

		public Image TutorialImage { get { return _tutorialImage; } }

		public Button ConfirmButton { get { return _confirmButton; } }

		private void Awake()
		{
			useGUILayout = false;
			Hide();
		}

		public void Show(Sprite tutorialSprite, ConfirmAction confirmCallback)
		{
			_tutorialImage.sprite = tutorialSprite;
			_tutorialImage.gameObject.SetActive(true);

			// Confirm callback!
			if (confirmCallback != null)
			{
				// Old listeners are removed first, so repeated Show calls do not stack callbacks
				// on one click.
				_confirmButton.onClick.RemoveAllListeners();
				_confirmButton.onClick.AddListener(() => { confirmCallback(); });
				_confirmButton.gameObject.SetActive(true);
			}
			else
			{
				// With no callback the button is only hidden. Any listener from an earlier Show
				// stays attached until Hide.
				_confirmButton.gameObject.SetActive(false);
			}
		}

		public void Hide()
		{
			_tutorialImage.sprite = null;
			_tutorialImage.gameObject.SetActive(false);

			// Hide removes the listeners, so a later click cannot reach a callback that has gone
			// stale.
			_confirmButton.onClick.RemoveAllListeners();
			_confirmButton.gameObject.SetActive(false);
		}
	}
}
