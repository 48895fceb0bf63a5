/*
 * Passes each assigned ability, null included, unchanged to the listeners wired to its serialized
 * event.
 */
using CharacterData.Ability;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard.Abilities
{
    public class AbilityItemManager : UIBehaviour
    {
        [SerializeField]
        #region Private Variables
        private UnityEvent.AbilityDataEvent _onAbilityAssigned;
        #endregion

        public void UpdateAbility(AbilityData ability)
        {
            _onAbilityAssigned.Invoke(ability);
        }
    }
}
