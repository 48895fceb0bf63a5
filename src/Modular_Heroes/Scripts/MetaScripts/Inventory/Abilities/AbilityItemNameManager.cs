/*
 * Writes an ability's name into the TextMeshPro label on the same object, or a fixed fallback
 * string when the ability is null.
 */
using CharacterData.Ability;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard.Abilities
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class AbilityItemNameManager : UIBehaviour
    {
        #region Private Variables
        private TextMeshProUGUI _abilityNameText;
        #endregion

        protected override void Awake()
        {
            base.Awake();
            _abilityNameText = GetComponent<TextMeshProUGUI>();
        }

        public void UpdateAbility(AbilityData ability)
        {
            // Re-fetches the label if UpdateAbility arrives before Awake has cached it.
            if (_abilityNameText == null)
            {
                _abilityNameText = GetComponent<TextMeshProUGUI>();
            }
            _abilityNameText.text = ability == null ? "没有给定能力" : ability.Name;
        }
    }
}
