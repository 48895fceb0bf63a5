/*
 * Shows the loot item's sprite on the required Image. With no item, the Image is tinted fully
 * transparent and its sprite is cleared. With an item, it is tinted white so the sprite keeps its
 * own colors.
 */
using Loot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.ItemCard
{
    // This class handles specifically the display of the item image at the top of the card.
    [RequireComponent(typeof(Image))]
    public class ItemImageManager : UIBehaviour
    {

        #region FIELDS AND PROPERTIES

        private Image _itemImage;

        #endregion

        #region METHODS

        protected override void Awake()
        {
            base.Awake();
            _itemImage = GetComponent<Image>();
        }

        // The subscriber event
        public void UpdateItem(LootItemData lootItem)
        {
            // Awake may not have run, for example when this is called in the editor, so the Image
            // is fetched when needed.
            if (_itemImage == null)
            {
                _itemImage = GetComponent<Image>();
            }
            _itemImage.color = lootItem == null ? Color.clear : Color.white;
            if (lootItem == null)
            {
                _itemImage.sprite = null;
                return;
            }
            _itemImage.sprite = lootItem.Image;
        }

        #endregion
    }
}
