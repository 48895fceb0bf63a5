namespace MainMenu {
    using DataStorage;

    using ReusableScripts.Generic;

    using UnityEngine;

    /// <summary>
    /// A generic class responsible for clearing any save information when the main menu is loaded.
    /// </summary>
    public class SaveInformationClearing : MonoBehaviour {
        private void Awake() {
            ProfileManagement.Instance.CurrentActiveProfile = null;
        }
    }
}
