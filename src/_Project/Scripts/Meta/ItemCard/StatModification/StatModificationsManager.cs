/*
 * Forwards an item's health, armor and movement modifications as three integer events. When there
 * is no item, it sends 0 for each one.
 */
using Loot;
using UnityEvent;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard.StatModification
{
    // This class manages the responsibility of updating the stat modification management classes
    public class StatModificationsManager : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        [SerializeField]
        private IntegerEvent _armorModification;
        [SerializeField]
        private IntegerEvent _healthModificationEvent;
        [SerializeField]
        private IntegerEvent _movementModification;

        #endregion

        #region METHODS

        public void UpdateItem(LootItemData lootItem)
        {
            // A null item sends 0 instead of throwing. StatModificationItem, for example, hides
            // itself when it gets 0.
            _healthModificationEvent.Invoke(lootItem == null ? 0 : lootItem.HealthModification);
            _armorModification.Invoke(lootItem == null ? 0 : lootItem.ArmorModification);
            _movementModification.Invoke(lootItem == null ? 0 : lootItem.MovementModification);
        }

        #endregion
    }
}
