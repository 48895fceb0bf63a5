/*
 * Writes a passive ability's name into the text on this object, formatted so that several names
 * can run together as a comma-separated list.
 */
using CharacterData.Ability;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnitCard.Display.PassiveAbilities
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class NameDisplay : UIBehaviour
    {
        private TextMeshProUGUI _abilityNameText;

        protected override void OnEnable()
        {
            base.OnEnable();

            _abilityNameText = GetComponent<TextMeshProUGUI>();
        }

        public void UpdateAbility(AbilityData ability, bool hasNextValue)
        {
            // With hasNextValue the name gets a trailing comma and space, for example "Foo, ". A
            // null ability shows "No ability".
            _abilityNameText.text = string.Format(hasNextValue ? "{0}, " : "{0}", ability == null ? "No ability" : ability.Name);
        }
    }
}
