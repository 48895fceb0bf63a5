/*
 * Lets a UI event quit the application. Application.Quit has no effect in the editor.
 */
namespace MainMenu {
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class QuitButton : UIBehaviour {
        public void QuitButtonPressed() {
            Application.Quit();
        }
    }
}
