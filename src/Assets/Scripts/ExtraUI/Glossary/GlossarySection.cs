using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Glossary
{
    /// <summary>
    ///      A single section of the glossary.
    /// </summary>

    public class GlossarySection : UIBehaviour
    {
        #region Serialized Fields

        /// <summary>
        ///      The bottom image.
        /// </summary>
        
        [SerializeField] private Image _bottomImage;

        /// <summary>
        ///      The description text.
        /// </summary>

        [SerializeField] private TextMeshProUGUI _descriptionText;

        /// <summary>
        ///      The title text.
        /// </summary>

        [SerializeField] private TextMeshProUGUI _titleText;

        /// <summary>
        ///      The top image.
        /// </summary>
        
        [SerializeField] private Image _topImage;

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        ///      Called whenever a glossary item is selected on the list, and tells us to change our display window.
        /// </summary>
        /// <param name="glossaryData"> The referenced data needed to display in this window.</param>

        public void GlossaryItemSelected(GlossaryData glossaryData)
        {
            if (glossaryData.TopImage == null)
            {
                _topImage.gameObject.SetActive(false);
            }
            else
            {
                _topImage.gameObject.SetActive(true);
                _topImage.sprite = glossaryData.TopImage;
            }

            if (glossaryData.BottomImage == null)
            {
                _bottomImage.gameObject.SetActive(false);
            }
            else
            {
                _bottomImage.gameObject.SetActive(true);
                _bottomImage.sprite = glossaryData.BottomImage;
            }
            
            _descriptionText.text = string.IsNullOrEmpty(glossaryData.Description)
                
                ? "There was no description on the glossary item!"

                : glossaryData.Description;

            _titleText.text = string.IsNullOrEmpty(glossaryData.Title)

                ? "There Was No Title"

                : glossaryData.Title;
        }
    }
}
