using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.Tutorial
{
	/// <summary>
	/// This class handles displaying the tutorial window and any expected behavior attached to it.
	/// </summary>
	public class TutorialWindowManager : UIBehaviour
	{
		[SerializeField]
		private Image _tutorialImage;

		[SerializeField]
		private GameObject _tutorialParentObject;

		[SerializeField]
		private TextMeshProUGUI _tutorialWindowTitleText;

		/// <summary>
		/// This method will close the current tutorial window.
		/// </summary>
		public void CloseWindow()
		{
			Destroy(_tutorialParentObject);
		}

		/// <summary>
		/// This method will set all proper values needed to display a tutorial window correctly.
		/// </summary>
		public void Initialize(string headerTitle, Sprite tutorialImage)
		{
			_tutorialWindowTitleText.text = headerTitle;
			_tutorialImage.sprite = tutorialImage;
		}
	}
}
