using SolroRel.SceneTransitions;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Meta
{
    // This class is intended to switch the scene out and generate a call to reset meta data in the next scene that is loaded
    public class MainMenuSceneSwitcher : UIBehaviour
    {
        #region METHODS

        public void LoadMainMenu()
        {
            SceneTransition.Load(false, "Main Menu");
        }

        #endregion
    }
}
