using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.Tutorial
{
	/// <summary>
	/// This class manages how tutorials get created when the scene is started. 
	/// Utilizes the template pattern.
	/// </summary>
	public abstract class TutorialTrigger : UIBehaviour
	{
		/// <summary>
		/// This is the tutorial sprite that will be displayed in the player's window.
		/// </summary>
		[SerializeField]
		private Sprite _tutorialSprite;

		/// <summary>
		/// This is the prefab that will be generated when the player first arrives on the scene.
		/// </summary>
		[SerializeField]
		private GameObject _tutorialWindowPrefab;

		/// <summary>
		/// This is the title of the tutorial window.
		/// </summary>
		[SerializeField]
		private string _tutorialWindowTitle = string.Empty;

		/// <summary>
		/// This bool determines whether or not the tutorial has yet been displayed for the player.
		/// </summary>
		protected abstract bool _windowBeenDisplayed { get; }

		/// <summary>
		/// This method determines what will be recorded within the correct manager.
		/// </summary>
		protected abstract void RegisterTutorialCompletion();

		/// <summary>
		/// This method will create the tutorial window prefab and give it the needed data to display.
		/// </summary>
		public void ShowTutorialWindow()
		{
			// If the player has already received the tutorial, no more tutorial windows will appear.
			if (_windowBeenDisplayed)
			{
				return;
			}

			var tutorialWindow = Instantiate(_tutorialWindowPrefab);

			// Give the window the information it needs to function properly.
			tutorialWindow.GetComponentInChildren<TutorialWindowManager>().Initialize(_tutorialWindowTitle, _tutorialSprite);

			RegisterTutorialCompletion();
		}
	}
}
