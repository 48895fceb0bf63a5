/*
 * Handlers for the top-bar buttons. Main menu, replay and retreat each open a confirmation popup
 * whose confirm action is a method on the AdventureManager singleton, with no cancel action.
 * Options creates a menu from a prefab, and help only logs a warning.
 */
using SolroRel.Adventures;
using UnityEngine;
using ReusableScripts.MonoBehaviours;
using SolroRel.UI.Menus;
using SolroRel.UI;

namespace SolroRel.UI
{
	public class TopUIButtons : MonoBehaviour
	{
		[Header("Guild Nav Button")]
		[SerializeField] private GameObject _retreatButton;

		[Header("Prefabs")]
		[SerializeField] private GameObject _optionsMenuPrefab;

		private void Awake()
		{
			useGUILayout = false;
		}

		public void DisableGuildNavButtons()
		{
			// Only the retreat button is hidden by this call.
			_retreatButton.SetActive(false);
		}

		#region Button Callbacks

		public void MainMenuButton()
		{
			// The method group captures the singleton instance as it is when the button is
			// pressed, not when the popup confirms.
			GameSceneMenuController.ShowConfirmationPopup("退至主菜单吗？", SingletonMonoBehaviour<AdventureManager>.Instance.ExitToMainMenu, null);
		}

		public void HelpButton()
		{
			Debug.LogWarning($"Warning! The help button doesn't do anything right now!");
		}

		public void OptionsMenuButton()
		{
			// Each press creates a new instance from the prefab, with no check for one already
			// open.
			Instantiate(_optionsMenuPrefab);
		}

		public void ReplayTileButton()
		{
			GameSceneMenuController.ShowConfirmationPopup("确定重新开始该遭遇战?", SingletonMonoBehaviour<AdventureManager>.Instance.ReplayLastEncounter, null);
		}

		public void RetreatToGuildhallButton()
		{
			// Same pattern as above. Confirming runs the retreat, and cancel passes null, so
			// cancelling only closes the popup.
			GameSceneMenuController.ShowConfirmationPopup("确定放弃该任务?\n(将会丢失所有进度)", SingletonMonoBehaviour<AdventureManager>.Instance.RetreatToGuildhall, null);
		}

		#endregion // Button Callbacks
	}
}
