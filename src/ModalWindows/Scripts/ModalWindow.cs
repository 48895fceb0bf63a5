using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ModalWindow
{
    /// <summary>
    ///      A single modal window.
    /// </summary>

    public class ModalWindow : UIBehaviour
    {
        private readonly List<ModalWindowButton> _buttons = new List<ModalWindowButton>();

        #region Serialized Fields

        /// <summary>
        ///      The text for the body of this window.
        /// </summary>

        [SerializeField] private TextMeshProUGUI _bodyText;

        /// <summary>
        ///      The title for this window.
        /// </summary>
        
        [SerializeField] private TextMeshProUGUI _titleText;

        /// <summary>
        ///      The transform that all the buttons will be parented to.
        /// </summary>

        [SerializeField] private Transform _buttonsParent;
        
        #endregion

        /// <summary>
        ///      Closes this window.
        /// </summary>

        public void CloseWindow()
        {
            //Delete each individual button.
            foreach (ModalWindowButton curButton in _buttons)
            {
                Destroy(curButton.gameObject);
            }

            //Delete the game object itself.
            Destroy(gameObject);
        }

        /// <summary>
        ///      Initializes the elements of this window.
        /// </summary>
        /// <param name="title"> The title text.</param>
        /// <param name="bodyText"> The body text.</param>
        /// <param name="modalWindowButtons"> A params array of all the buttons this window can have.</param>

        public void Initialize(string title, string bodyText, params ModalWindowButton[] modalWindowButtons)
        {
            _titleText.text = title;
            _bodyText.text = bodyText;

            foreach (ModalWindowButton curButton in modalWindowButtons)
            {
                curButton.transform.SetParent(_buttonsParent, false);
                _buttons.Add(curButton);
            }
        }
    }
}
