using Loot;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard
{
    // This class handles all display of the level at which this particular item was acquired.
    public class ItemLevelIndicator : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        [SerializeField]
        private TextMeshProUGUI _levelText;

        #endregion

        #region METHODS

        public void UpdateItem(LootItemData lootItem)
        {
            if (lootItem == null)
            {
                _levelText.text = "0";
                return;
            }
            _levelText.text = lootItem.Level.ToString();
        }

        #endregion
    }
}
