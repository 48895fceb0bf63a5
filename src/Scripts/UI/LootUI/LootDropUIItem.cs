/*
 * Shows one loot item as an icon inside a rarity frame. Setup maps the item's rarity to an index
 * from 0 to 2. That index picks the frame sprite and, by item type, the icon sprite from that
 * type's array. Each sprite array Setup reads from must therefore hold an entry at every index it
 * can receive. AddLayoutElementComponent gives the item a minimum size for layout groups.
 */
namespace SolroRel.UI.LootUI {
    using ItemSystems.Equipment;

    using Loot;

    using UnityEngine;
    using UnityEngine.UI;

    public class LootDropUIItem : MonoBehaviour {
        #region Serialize Fields

        [SerializeField]
        private Image _icon;
        [SerializeField]
        private Image _frame;
        /// <summary>
        /// Indexed by rarity: 0 Common, 1 Rare, 2 Mystic. The icon arrays below use the same order.
        /// </summary>
        [SerializeField]
        private Sprite[] _frameSprites = new Sprite[0];
        [SerializeField]
        private Sprite[] _consumableTypeSprites = new Sprite[0];
        [SerializeField]
        private Sprite[] _weaponTypeSprites = new Sprite[0];
        [SerializeField]
        private Sprite[] _armorTypeSprites = new Sprite[0];
        [SerializeField]
        private Sprite[] _crystalTypeSprites = new Sprite[0];
        [SerializeField]
        private Sprite[] _trinketTypeSprites = new Sprite[0];
        [SerializeField]
        private Sprite[] _backpackTypeSprites = new Sprite[0];

        #endregion Serialize Fields

        private void Awake() {
            useGUILayout = false;
        }

        public void Setup(ILoot lootItem) {
            // We set the name, this is for the unity inspector only.
            name = string.Format("Loot Drop Item - {0}", lootItem.Name);

            // For example, Rare gives 1, which selects the second frame and the second icon of the
            // item's type.
            int rarityIndex = MapRarityValueToIndex(lootItem.Rarity);

            #region Setting up Sprites

            ItemType itemType = lootItem.Type;

            // We set our frame sprite.
            _frame.sprite = _frameSprites[rarityIndex];

            // Then we switch on the item type to figure out what sprite we should display.
            switch (itemType) {
                case ItemType.Consumable:
                    _icon.sprite = _consumableTypeSprites[rarityIndex];
                    break;

                case ItemType.Weapon:
                    _icon.sprite = _weaponTypeSprites[rarityIndex];
                    break;

                case ItemType.Armor:
                    _icon.sprite = _armorTypeSprites[rarityIndex];
                    break;

                case ItemType.Crystal:
                    _icon.sprite = _crystalTypeSprites[rarityIndex];
                    break;

                case ItemType.Trinket:
                    _icon.sprite = _trinketTypeSprites[rarityIndex];
                    break;

                case ItemType.Backpack:
                    _icon.sprite = _backpackTypeSprites[rarityIndex];
                    break;

                // Item types not listed above reuse the consumable icons.
                default:
                    _icon.sprite = _consumableTypeSprites[rarityIndex];
                    break;
            }

            #endregion Setting up Sprites
        }

        #region Helper Functions

        /// <summary>
        /// A missing rarity, or any value other than Common, Rare or Mystic, gives 0, the common
        /// sprites.
        /// </summary>
        private int MapRarityValueToIndex(LootRarity? rarity) {
            if (!rarity.HasValue) {
                return 0;
            }

            if (rarity != null) {
                switch (rarity.Value) {
                    case LootRarity.Common:
                        return 0;

                    case LootRarity.Rare:
                        return 1;

                    case LootRarity.Mystic:
                        return 2;
                }
            }

            return 0;
        }

        public void AddLayoutElementComponent() {
            LayoutElement layoutTool = gameObject.AddComponent<LayoutElement>();
            // Sets a minimum of 64 wide by 80 tall. Each call adds another LayoutElement.
            layoutTool.minHeight = 80f;
            layoutTool.minWidth = 64f;
        }

        #endregion Helper Functions
    }
}
