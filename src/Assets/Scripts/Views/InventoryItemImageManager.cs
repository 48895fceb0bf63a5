/*
 * Shows a loot item's sprite and dims it when the item is disabled, using the Image cached in
 * Awake.
 */
using GuildHall.SoundManager;
using Loot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.Inventory
{
    [RequireComponent(typeof(Image))]
    public class InventoryItemImageManager : UIBehaviour
    {
        private Image _itemImage;

        [SerializeField] [Range(0,1)]
        private float _disabledTransparency = 0.5f;

        protected override void Awake()
        {
            base.Awake();

            _itemImage = GetComponent<Image>();
        }

        public void UpdateItem(ILoot lootItem) { _itemImage.sprite = lootItem.Image; }

        /// <summary>
        /// The RGB values stay unchanged. Alpha is 1 when enabled, otherwise _disabledTransparency
        /// (range 0–1, default 0.5).
        /// </summary>
        public void UpdateItemEnabled(bool itemEnabled) { _itemImage.color = new Color(_itemImage.color.r,_itemImage.color.g,_itemImage.color.b,itemEnabled ? 1:_disabledTransparency); }
    }
}
