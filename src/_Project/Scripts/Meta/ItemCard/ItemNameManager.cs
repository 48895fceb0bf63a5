using Loot;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard
{
    // This class is an example of a manager that has been assigned the job of maintaining its single prescribed element of
    // the card that the CardManager is managing. This one handles the display of the item name.
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class ItemNameManager : UIBehaviour
    {

        #region FIELDS AND PROPERTIES

        private TextMeshProUGUI _itemNameText;

        #endregion

        #region METHODS

        protected override void Awake()
        {
            base.Awake();
            _itemNameText = GetComponent<TextMeshProUGUI>();
        }

        // Not actually broadcasted anywhere, instead this is broadcast to through the communication hub.
        public void UpdateItem(LootItemData lootItem)
        {
            if (_itemNameText == null)
            {
                // In the case that this is instantiated outside of play mode.
                _itemNameText = GetComponent<TextMeshProUGUI>();
            }
            if (lootItem == null)
            {
                _itemNameText.text = "No Object Selected";
                return;
            }
            _itemNameText.text = lootItem.Name;
        }

        #endregion
    }
}
