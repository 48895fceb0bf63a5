/*
 * Shows an ability's description on the TextMeshPro label on the same object, falling back to a
 * fixed message when the ability is null.
 */
using CharacterData.Ability;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard.Abilities
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class AbilityItemDescriptionManager : UIBehaviour
    {
        #region Private Variables
        private TextMeshProUGUI _descriptionText;
        #endregion

        protected override void Awake()
        {
            base.Awake();
            _descriptionText = GetComponent<TextMeshProUGUI>();
        }

        public void UpdateAbility(AbilityData ability)
        {
            // Fetches the label here too in case UpdateAbility runs before Awake.
            if (_descriptionText == null)
            {
                _descriptionText = GetComponent<TextMeshProUGUI>();
            }
            _descriptionText.text = ability == null ? "No ability given" : ability.Description;
        }
    }
}
