using UnityEngine;
using UnityEngine.EventSystems;

namespace Meta
{
    // This class enables instantiating the options window in the options panel
    public class OptionsWindow : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        [SerializeField]
        private GameObject _optionsWindowPrefab;

        #endregion

        #region METHODS

        // The method that should be assigned to the button's on Click event.
        public void ButtonPressed()
        {
            Instantiate(_optionsWindowPrefab);
        }

        #endregion
    }
}
