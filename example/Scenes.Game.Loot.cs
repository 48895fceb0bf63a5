using System;
using System.Linq;
using Loot;
using SolroRel.ConsumableActions;
using SolroRel.UI;
using SolroRel.UI.LootUI;
using SolroRel.UI.Menus;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Loot and the backpack: the loot drop controller, whose effect rises where a monster fell, and the panel
        /// at the right where each dropped item lines up; the backpack on the HUD, whose button opens the consumables
        /// menu, that menu with one item per consumable left, and the controller that aims a picked consumable at a unit.
        /// </summary>
        static void LootAndBackpack(Transform canvas, GameObject controllers)
        {
            controllers.AddComponent<LootDropController>().Set("_lootDropGraphicPrefab", Engine.CreatePrefab("Loot Drop Effect", false));
            var panel = Element("Loot Drop", canvas, 700, 300, 100, 300);
            panel.AddComponent<LootDropUI>()
                .Set("_lootUIItemRoot", Element("Items", panel.transform, 700, 300, 100, 300).transform)
                .Set("_lootUIItemPrefab", LootDropItemPrefab());

            var backpack = Element("Backpack", canvas, 20, 140, 80, 80).AddComponent<BackpackMenu>();
            Button("Open", backpack.transform, (Action)backpack.ToggleBackpack, 20, 140);
            controllers.GetComponent<GameSceneMenuController>().Set("_consumableItemsMenuPrefab", ConsumablesMenuPrefab());
        }

        /// <summary>A dropped item in the loot panel: its frame by rarity and its icon by type and rarity.</summary>
        static GameObject LootDropItemPrefab()
        {
            var item = Engine.CreatePrefab("Loot Drop Item");
            Func<string, Sprite[]> byRarity = kind => new[] { "Common", "Rare", "Mystic" }.Select(rarity => Placeholder(kind + " " + rarity)).ToArray();
            item.AddComponent<LootDropUIItem>()
                .Set("_frame", item.AddComponent<Image>())
                .Set("_icon", Element("Icon", item.transform).AddComponent<Image>())
                .Set("_frameSprites", byRarity("Frame"))
                .Set("_consumableTypeSprites", byRarity("Consumable"))
                .Set("_weaponTypeSprites", byRarity("Weapon"))
                .Set("_armorTypeSprites", byRarity("Armor"))
                .Set("_crystalTypeSprites", byRarity("Crystal"))
                .Set("_trinketTypeSprites", byRarity("Trinket"))
                .Set("_backpackTypeSprites", byRarity("Backpack"));
            return item;
        }

        /// <summary>
        /// The consumables menu: its items grow out of the backpack in a column (Backpack/Items); while one is aimed,
        /// the square under the mouse reaches the menu, and the aiming controller sits beside the menu.
        /// </summary>
        static GameObject ConsumablesMenuPrefab()
        {
            var menu = Engine.CreatePrefab("Consumables Menu");
            var items = Element("Items", Element("Backpack", menu.transform, 20, 140, 80, 80).transform, 20, 240, 80, 300);

            var item = Engine.CreatePrefab("Consumable Item");
            var highlight = Element("Highlight", item.transform);
            item.AddComponent<ConsumableMenuItem>()
                .Set("icon", item.AddComponent<Image>())
                .Set("nameText", Label("Name", item.transform, string.Empty))
                .Set("canvasGroup", item.AddComponent<CanvasGroup>())
                .Set("highlight", highlight);

            var aiming = Engine.CreatePrefab("Consumable Action");
            aiming.AddComponent<ConsumableActionController>();

            menu.AddComponent<ConsumablesMenu>()
                .Set("allowsMouseIndicatorUpdate", true)
                .Set("menuItemPrefab", item)
                .Set("menuItemRoot", items.transform)
                .Set("selectionIndicator", Element("Selection", menu.transform).AddComponent<Image>())
                .Set("consumableActionControllerPrefab", aiming);
            return menu;
        }
    }
}
