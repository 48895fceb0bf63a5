using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ModalWindow
{
    /// <summary>
    ///      Represents a single button for a modal window.
    /// </summary>

    public class ModalWindowButton : UIBehaviour
    {
        #region Serialized Fields

        /// <summary>
        ///      The button component.
        /// </summary>

        [SerializeField] private Button _button;

        /// <summary>
        ///      The title text for this button.
        /// </summary>

        [SerializeField] private TextMeshProUGUI _buttonTitleText;

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        ///      Initializes the contents of this button.
        /// </summary>
        /// <param name="title"> The title of the button.</param>
        /// <param name="pressedCallback"> The callback from this button.</param>

        public void Initialize(string title, Action pressedCallback)
        {
            _buttonTitleText.text = title;

            _button.onClick.AddListener(pressedCallback.Invoke);
        }
    }
}
