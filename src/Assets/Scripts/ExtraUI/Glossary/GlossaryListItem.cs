using System.Collections.Generic;
using System.Collections.ObjectModel;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Glossary
{
    /// <summary>
    ///      A single list item.
    /// </summary>

    [RequireComponent(typeof(Button))]
    public class GlossaryListItem : UIBehaviour
    {
        #region SerializedFields

        private Button _button;

        private GlossaryData _referenceData;

        /// <summary>
        ///      The text for this element.
        /// </summary>

        [SerializeField] private TextMeshProUGUI _text;

        /// <summary>
        ///      Invoked whenever this button becomes active.
        /// </summary>
        
        public readonly UnityEvent.GlossaryDataEvent OnListItemSelected = new UnityEvent.GlossaryDataEvent();

        [SerializeField] private Color _glossaryColor = Color.green;
        [SerializeField] private Color _loreColor = Color.red;
        [SerializeField] private Color _tipsColor = Color.blue;

        #endregion

        private static List<GlossaryListItem> _glossaryItems = new List<GlossaryListItem>();

        /// <summary>
        ///      Retrieves a list of all glossary list items.
        /// </summary>
        
        public ReadOnlyCollection<GlossaryListItem> ListItems
        {
            get
            {
                return _glossaryItems.AsReadOnly();
            }
        }

        protected override void Awake()
        {
            base.Awake();

            _button = GetComponent<Button>();
            _button.onClick.AddListener(ButtonPressed);

            _glossaryItems.Add(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _glossaryItems.Remove(this);
        }

        /// <summary>
        ///      Initializes the relevant data in this glossary item.
        /// </summary>
        /// <param name="glossaryItem"> The data in this glossary item.</param>

        public void Initialize(GlossaryData glossaryItem)
        {
            _referenceData = glossaryItem;
            _text.text = glossaryItem.Title;
        }

        /// <summary>
        ///      Called whenever the button is pressed.
        /// </summary>

        private void ButtonPressed()
        {
            foreach (GlossaryListItem curGlossaryItem in _glossaryItems)
            {
                curGlossaryItem.OtherButtonPressed();
            }

            _button.interactable = false;

            switch (_referenceData.Category)
            {
                case GlossaryCategory.Glossary: _text.color = _glossaryColor;
                    break;
                case GlossaryCategory.Tips: _text.color = _tipsColor;
                    break;
                case GlossaryCategory.Lore: _text.color = _loreColor;
                    break;
            }

            OnListItemSelected.Invoke(_referenceData);
        }

        /// <summary>
        ///      Called whenever any other button is pressed.
        /// </summary>

        private void OtherButtonPressed()
        {
            _button.interactable = true;
            _text.color = Color.black;
        }
    }
}
