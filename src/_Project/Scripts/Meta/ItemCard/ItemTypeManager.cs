using System;
using Loot;
using Loot.Armor;
using Loot.Crystal;
using Loot.Weapon;
using ReusableScripts.CustomAttributes;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard
{
    // This class is for managing the display of the item type in the given item. This also serves to act as a class that distinguishes
    // between different classes as well as making adjustments to modifications here.
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class ItemTypeManager : UIBehaviour
    {
        private TextMeshProUGUI _itemTypeText;

        #region METHODS

        protected override void Awake()
        {
            base.Awake();
            _itemTypeText = GetComponent<TextMeshProUGUI>();
        }

        public void UpdateItem(LootItemData lootItem)
        {
            if (_itemTypeText == null)
            {   // Handles the case where the text component is null because of a restart in editor mode
                _itemTypeText = GetComponent<TextMeshProUGUI>();
            }
            if (lootItem == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(lootItem.ItemType != ItemType.Trinket && lootItem.ItemType != ItemType.Consumable
                            && lootItem.ItemType != ItemType.Backpack);
            switch(lootItem.ItemType)
            {
                case ItemType.Weapon:
                    _itemTypeText.text = ((WeaponItemData)lootItem).Type.ToDisplay();
                    break;
                case ItemType.Consumable:
                    break;
                case ItemType.Armor:
                    _itemTypeText.text = ((ArmorItemData) lootItem).Class.ToDisplay();
                    break;
                case ItemType.Crystal:
                    _itemTypeText.text = ((CrystalItemData) lootItem).Color.ToDisplay();
                    break;
                case ItemType.Trinket:
                    break;
                case ItemType.Backpack:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
