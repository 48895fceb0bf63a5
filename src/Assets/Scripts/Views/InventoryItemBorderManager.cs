/*
 * Sets the item frame sprite from the loot's rarity, using the Image on this object cached in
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
    public class InventoryItemBorderManager : UIBehaviour
    {
        private Image _borderImage;

        [SerializeField]
        private Sprite _commonBorder;

        [SerializeField]
        private Sprite _mysticBorder;

        [SerializeField]
        private Sprite _rareBorder;

        protected override void Awake()
        {
            base.Awake();

            _borderImage = GetComponent<Image>();
        }

        public void ItemEnabled(bool itemEnabled) { }

        public void ItemUpdated(ILoot lootItem)
        {
            // Only Rare and Mystic have their own borders. Every other rarity value falls through
            // to _commonBorder.
            switch (lootItem.Rarity)
            {
                case LootRarity.Rare:
                    _borderImage.sprite = _rareBorder;
                    break;
                case LootRarity.Mystic:
                    _borderImage.sprite = _mysticBorder;
                    break;
                default:
                    _borderImage.sprite = _commonBorder;
                    break;
            }
        }
    }
}
