/*
 * Asks for confirmation before leaving for the main menu. It places a modal window under the
 * nearest parent Canvas and builds a confirm button and a cancel button from the same prefab. It
 * then gives both buttons to the window. Confirm loads the "Main Menu" scene through
 * SceneTransition, and cancel closes the window.
 */
using ModalWindow;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

namespace Meta
{
    // This class is intended to switch the scene out and generate a call to reset meta data in the next scene that is loaded
    public class MainMenuNavigationButton : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        [SerializeField]
        private GameObject _modalWindowPrefab;

        [SerializeField]
        private GameObject _modalWindowButtonPrefab;

        #endregion

        #region METHODS

        public void ShowMainMenuModalWindow()
        {
            ModalWindow.ModalWindow modalWindow =
                Instantiate(_modalWindowPrefab).GetComponent<ModalWindow.ModalWindow>();
            // Passing false keeps the prefab's local layout inside the Canvas. This object needs a
            // Canvas among its parents, or the transform lookup throws.
            modalWindow.transform.SetParent(GetComponentInParent<Canvas>().transform, false);

            ModalWindowButton mainMenuButton = Instantiate(_modalWindowButtonPrefab).GetComponent<ModalWindowButton>();
            mainMenuButton.Initialize("Go To Main Menu", GoToMainMenu);

            ModalWindowButton cancelButton = Instantiate(_modalWindowButtonPrefab).GetComponent<ModalWindowButton>();
            // The lambda captures this particular window, so each cancel button closes only the
            // window it was created for.
            cancelButton.Initialize("Cancel", () => modalWindow.CloseWindow());

            modalWindow.Initialize("Go To Main Menu",
                                   "Any unsaved progress will be lost. Are you sure?",
                                   new[] {mainMenuButton, cancelButton});
        }
        #endregion

        private void GoToMainMenu()
        {
            SolroRel.SceneTransitions.SceneTransition.Load(false, "Main Menu");
        }
    }
}
