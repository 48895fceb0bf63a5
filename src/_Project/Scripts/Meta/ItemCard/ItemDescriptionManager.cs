using Loot;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard
{
    // To follow the pattern of all other managers, this class updates the text that it owns's description of the acquired loot item.
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class ItemDescriptionManager : UIBehaviour
    {
        private TextMeshProUGUI _descriptionText;

        #region METHODS

        protected override void Awake()
        {
            base.Awake();
            _descriptionText = GetComponent<TextMeshProUGUI>();
        }

        // The main subscriber event
        public void UpdateItem(LootItemData lootItem)
        {
            if (_descriptionText == null)
            {
                // Handles the case in editor mode where the nullified text component has reinstantiated
                _descriptionText = GetComponent<TextMeshProUGUI>();
            }

            if (lootItem == null)
            {
                _descriptionText.text = "No description for no object selected.";
                return;
            }

            gameObject.SetActive(lootItem.Type == ItemType.Consumable || lootItem.Type == ItemType.Backpack);
            // Break early if this item does not have a visible description.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            _descriptionText.text = lootItem.Description;
        }

        #endregion
    }
}
