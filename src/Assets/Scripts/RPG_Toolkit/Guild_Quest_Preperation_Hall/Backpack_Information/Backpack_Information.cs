/*
 * Sends the equipped backpack's title, description, stat changes and image to serialized events so
 * the UI can show them. A null item, or an item whose type is not Backpack, shows the configured
 * empty title and description, zero stat changes and no image. A wrong item type also logs an
 * error. The SpriteEvent type declared here is the serializable sprite event that these displays
 * and ItemSlot use.
 */
using UnityEngine;
using UnityEvent;
using Loot.Backpack;
using Loot;
using UnityEngine.EventSystems;

namespace GuildHall.ConsumableItems
{
    public class BackpackInformation : UIBehaviour
    {
        [SerializeField]
        private IntegerEvent _onArmorModificationUpdate = null;
        [SerializeField]
        private StringEvent _onBackpackDescriptionUpdate = null;
        [SerializeField]
        private SpriteEvent _onBackpackImageUpdate = null;
        [SerializeField]
        private StringEvent _onBackpackTitleUpdate = null;
        [SerializeField]
        private IntegerEvent _onHealthModificationUpdate = null;
        [SerializeField]
        private IntegerEvent _onMovementModificationUpdate = null;
        [SerializeField]
        private string _emptyBackpackDescription = string.Empty;
        [SerializeField]
        private string _emptyBackpackTitle = "No Backpack";

        public void UpdateEquippedBackpack(LootItemData lootItem)
        {
            // Null means no backpack is equipped, which is a normal case, so no error is logged.
            if (lootItem == null)
            {
                FillOutEmptyBackpackInformation();
                return;
            }

            if (lootItem.Type != ItemType.Backpack)
            {
                // The empty display is filled in before logging, so the UI never keeps the details
                // of an earlier backpack.
                FillOutEmptyBackpackInformation();
                Debug.LogErrorFormat("Was passed {0}, which is not a backpack.", lootItem);
                return;
            }

            BackpackItemData backpack = lootItem as BackpackItemData;
            FillOutBackpackInformation(backpack);
        }

        private void FillOutBackpackInformation(BackpackItemData backpack)
        {
            _onBackpackTitleUpdate.Invoke(backpack.Name);
            _onBackpackDescriptionUpdate.Invoke(backpack.Description);
            _onHealthModificationUpdate.Invoke(backpack.HealthModification);
            _onArmorModificationUpdate.Invoke(backpack.ArmorModification);
            _onMovementModificationUpdate.Invoke(backpack.MovementModification);
            _onBackpackImageUpdate.Invoke(backpack.Image);
        }

        /// <summary>
        /// Zero for each stat change is the neutral value passed to the listeners.
        /// </summary>
        private void FillOutEmptyBackpackInformation()
        {
            _onBackpackTitleUpdate.Invoke(_emptyBackpackTitle);
            _onBackpackDescriptionUpdate.Invoke(_emptyBackpackDescription);
            _onHealthModificationUpdate.Invoke(0);
            _onArmorModificationUpdate.Invoke(0);
            _onMovementModificationUpdate.Invoke(0);
            _onBackpackImageUpdate.Invoke(null);
        }
    }
}

namespace UnityEvent
{
    /// <summary>
    /// Subclassing the generic UnityEvent with a concrete Sprite type lets it be serialized and
    /// wired up in the Inspector.
    /// </summary>
    [System.Serializable]
    public class SpriteEvent : UnityEngine.Events.UnityEvent<Sprite> { }
}
