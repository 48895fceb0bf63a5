/*
 * Builds the guild hall's item screens: the inventory grid with its filter buttons and sorter, the
 * card of the highlighted item, and the backpack bar with its pockets. Each builder takes
 * components already on its panel, such as the communications, InventoryItemManagement and
 * CardManager. It fills their private fields by name with placeholders and with prefabs built
 * here, then subscribes listeners on events reached by field name. The communication events are
 * the inputs: a hero selection filters and then sorts the grid, equip and unequip events update
 * the item tiles, and backpack events update both the backpack manager and its pocket slots. The
 * prefab builders only return templates for a manager's field; they place no instances.
 */
using System;
using GuildHall.Communications;
using GuildHall.ConsumableItems;
using GuildHall.Generic;
using GuildHall.Inventory;
using GuildHall.ItemCard;
using GuildHall.ItemCard.Abilities;
using GuildHall.ItemCard.DieFaces;
using GuildHall.ItemCard.StatModification;
using GuildHall.MetaStateData;
using GuildHall.Scene;
using GuildHall.SoundManager;
using CharacterData.Ability;
using Loot;
using Loot.Consumables;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The inventory: a grid of item tiles built by the item management from the player's inventory, the filter
        /// buttons (equipment in the hero builder, consumables and backpacks in the item bar) and the sorter that
        /// puts what the hero can use first.
        /// </summary>
        static void BuildInventoryWindow(Transform panel)
        {
            // One grid object is both the sorter's _contentParent and the management's
            // _gridParentObject, so the sorter reorders the same tiles the management creates.
            var items = Element("Items", panel, 200, 300, 600, 200);
            items.AddComponent<GridLayoutGroup>();
            var sorter = panel.gameObject.AddComponent<ItemSorter>().Set("_contentParent", items.transform);
            var filter = panel.gameObject.AddComponent<ItemFilter>().Set("_selectItemDefault", true);
            var management = panel.GetComponent<InventoryItemManagement>()
                .Set("_gridParentObject", items.transform)
                .Set("_inventoryItemPrefab", InventoryItemPrefab());
            // When the filter finishes, the sorter is called with the item type that was filtered
            // on.
            Event(filter, "_onFilterComplete").AddPersistentListener((Action<ItemType>)sorter.SortItems);

            var filters = Element("Filters", panel, 200, 520);
            var filterManager = filters.AddComponent<FilterButtonManager>();
            // A single PlaySound, holding a clip named "Filter Hover", is shared by all eight
            // filter buttons.
            var hover = filters.AddComponent<PlaySound>().Set("_soundClip", new AudioClip { name = "Filter Hover" });
            var equipment = Element("Equipment", filters.transform, 200, 520);
            float x = 200;
            // The equipment buttons sit at x 200, 370, 540 and 710. Their y is fixed at 520 inside
            // InventoryFilterButton.
            foreach (var (name, type) in new[] { ("Weapon", ItemType.Weapon), ("Armor", ItemType.Armor), ("Crystal", ItemType.Crystal), ("Trinket", ItemType.Trinket) })
            {
                InventoryFilterButton(name, equipment.transform, filter, hover, x, type);
                x += 170;
            }
            var consumables = Element("Consumables", filters.transform, 200, 520);
            x = 200;
            // Both "Backpack" and "Add Ability" use ConsumableType.Assignment and differ only in
            // item type, Backpack against Consumable. x restarts at 200, so this row takes the
            // same four places as the equipment row.
            foreach (var (name, type, consumable) in new[] { ("Backpack", ItemType.Backpack, ConsumableType.Assignment), ("Temp Stat", ItemType.Consumable, ConsumableType.TempStat),
                ("Add Ability", ItemType.Consumable, ConsumableType.Assignment), ("Healing", ItemType.Consumable, ConsumableType.Healing) })
            {
                // The consumable type is set on the returned FilterButton, after creation. The
                // equipment buttons never have it set.
                InventoryFilterButton(name, consumables.transform, filter, hover, x, type).Set("_consumableType", consumable);
                x += 170;
            }
            // The FilterButtonManager shows one row and hides the other by passing bools to
            // SetActive on the two row objects.
            Event(filterManager, "_equipmentShowing").AddPersistentListener((Action<bool>)equipment.SetActive);
            Event(filterManager, "_consumablesShowing").AddPersistentListener((Action<bool>)consumables.SetActive);

            var communication = panel.GetComponent<InventoryWindowCommunication>();
            // Two listeners are on the same hero selection event, run in the order added: the
            // filter first, then the full sort.
            Event(communication, "_onHeroSelection").AddPersistentListener((Action<HeroBuild>)filter.FilterHeroItems);
            Event(communication, "_onHeroSelection").AddPersistentListener((Action)sorter.SortAllItems);
            Event(communication, "_onItemEquipped").AddPersistentListener((Action<LootItemData>)management.ItemWasEquipped);
            Event(communication, "_onItemUnequipped").AddPersistentListener((Action<LootItemData>)management.ItemWasUnequipped);
            // The two-argument delegate type selects the ItemWasEquipped and ItemWasUnequipped
            // overloads that take a count along with the item.
            Event(communication, "_onConsumableEquipped").AddPersistentListener((Action<LootItemData, int>)management.ItemWasEquipped);
            Event(communication, "_onConsumableUnequipped").AddPersistentListener((Action<LootItemData, int>)management.ItemWasUnequipped);
            Event(communication, "_onMetaSceneChange").AddPersistentListener((Action<MetaSceneState>)filterManager.UpdateMetaStates);
        }

        /// <summary>A filter button: its press goes to the item filter; a hover plays a sound.</summary>
        static FilterButton InventoryFilterButton(string name, Transform parent, ItemFilter filter, PlaySound hover, float x, ItemType type)
        {
            // The button is created without an action. Its press reaches the filter through the
            // FilterButton's _buttonPressed event, which carries both the item type and the
            // consumable type.
            var button = Button(name, parent, null, x, 520);
            var filterButton = button.gameObject.AddComponent<FilterButton>().Set("_itemType", type);
            Event(filterButton, "_buttonPressed").AddPersistentListener((Action<ItemType, ConsumableType>)filter.UpdateFilter);
            // Hover is detected by ButtonHoverEvents on the button's object, and its pointer-enter
            // event plays the shared sound.
            Event(button.gameObject.AddComponent<Meta.ButtonHoverEvents>(), "_onPointerEnter").AddPersistentListener((Action)hover.Play);
            return filterButton;
        }

        /// <summary>
        /// An item tile: its image, rarity border, stack count, the portrait of the hero who has it on, and the "new"
        /// mark. A double click equips it, a drag carries it to a slot; hovering lights its background.
        /// </summary>
        static GameObject InventoryItemPrefab()
        {
            var prefab = Engine.CreatePrefab("Inventory Item");
            var background = prefab.AddComponent<InventoryItemBackgroundManager>()
                .Set("_selectedImage", Placeholder("Item Selected"))
                .Set("_unselectedImage", Placeholder("Item Unselected"));
            // The starting sprite matches _unselectedImage, so a tile begins in the same state a
            // hover exit would leave it in.
            prefab.GetComponent<Image>().sprite = Placeholder("Item Unselected");
            prefab.AddComponent<Button>();
            prefab.AddComponent<CanvasGroup>();
            var image = Element("Image", prefab.transform).AddComponent<InventoryItemImageManager>();
            var border = Element("Border", prefab.transform).AddComponent<InventoryItemBorderManager>()
                .Set("_commonBorder", Placeholder("Common Border"))
                .Set("_rareBorder", Placeholder("Rare Border"))
                .Set("_mysticBorder", Placeholder("Mystic Border"));
            // The count label starts as "1" and is hidden. CountControl receives it and is updated
            // through _countUpdated.
            var countText = Label("Count", prefab.transform, "1");
            countText.gameObject.SetActive(false);
            var count = prefab.AddComponent<CountControl>().Set("_countText", countText);
            var equippedBy = Element("Equipped By", prefab.transform).AddComponent<Image>();
            // The equipped-by portrait and the "new" mark both start hidden. InventoryItem holds
            // both images.
            equippedBy.gameObject.SetActive(false);
            var newItem = Element("New", prefab.transform).AddComponent<Image>();
            newItem.sprite = Placeholder("New Item");
            newItem.gameObject.SetActive(false);

            var item = prefab.AddComponent<GuildHall.Inventory.InventoryItem>()
                .Set("_characterEquipImage", equippedBy)
                .Set("_newItemImage", newItem);
            // Each of _lootItemUpdated and _onEnabled feeds both the image and the border, so the
            // two always show the same item and enabled state.
            Event(item, "_lootItemUpdated").AddPersistentListener((Action<ILoot>)image.UpdateItem);
            Event(item, "_lootItemUpdated").AddPersistentListener((Action<ILoot>)border.ItemUpdated);
            Event(item, "_onEnabled").AddPersistentListener((Action<bool>)image.UpdateItemEnabled);
            Event(item, "_onEnabled").AddPersistentListener((Action<bool>)border.ItemEnabled);
            Event(item, "_countUpdated").AddPersistentListener((Action<int>)count.UpdateCount);
            // Both hover events go to one method with a bound constant: true on enter and false on
            // exit.
            Event(item, "_onHoverEnter").AddPersistentListener((Action<bool>)background.UpdateItem, true);
            Event(item, "_onHoverExit").AddPersistentListener((Action<bool>)background.UpdateItem, false);

            // The drag handler is given the faded dragging picture as its _dragObject.
            prefab.AddComponent<InventoryItemDragHandler>().Set("_dragObject", DraggingItemPrefab());
            prefab.AddComponent<PlaySound>();
            // There is one equip sound per item family: weapon, armor, crystal (the class field),
            // trinket and consumable.
            var equip = prefab.AddComponent<EquipItem>()
                .Set("_weaponItemSoundEffect", new AudioClip { name = "Weapon Equip" })
                .Set("_armorItemSoundEffect", new AudioClip { name = "Armor Equip" })
                .Set("_classItemSoundEffect", new AudioClip { name = "Crystal Equip" })
                .Set("_trinketItemSoundEffect", new AudioClip { name = "Trinket Equip" })
                .Set("_consumableItemSoundEffect", new AudioClip { name = "Consumable Equip" });
            // A double click on a tile calls Equip on the same tile's EquipItem.
            Event(prefab.AddComponent<DoubleClick>(), "_doubleClickEvent").AddPersistentListener((Action)equip.Equip);
            return prefab;
        }

        /// <summary>The faded picture of the item that follows the pointer during a drag.</summary>
        static GameObject DraggingItemPrefab()
        {
            var prefab = Engine.CreatePrefab("Dragging Item");
            // The DraggingItem's _image is an Image on the same object.
            prefab.AddComponent<DraggingItem>().Set("_image", prefab.AddComponent<Image>());
            return prefab;
        }

        /// <summary>
        /// The card of the item highlighted: it fades in with the item's rarity background, image, name, type,
        /// level, description, die faces, stat changes and abilities.
        /// </summary>
        static void BuildItemCard(Transform panel)
        {
            var card = Element("Card", panel, 850, 400);
            var group = card.AddComponent<CanvasGroup>();
            // The card starts fully transparent. CardManager gets this group, so the card stays
            // invisible until its alpha is raised.
            group.alpha = 0f;
            var manager = panel.GetComponent<CardManager>().Set("_canvasGroup", group);
            // Most parts of the card subscribe to this one assignment event, each updating from
            // the LootItemData it carries.
            var assigned = Event(manager, "_onLootItemAssigned");

            var background = Element("Background", card.transform, 850, 480).AddComponent<GuildHall.ItemCard.BackgroundManager>()
                .Set("_commonRaritySprite", Placeholder("Common Card"))
                .Set("_rareRaritySprite", Placeholder("Rare Card"))
                .Set("_mysticRaritySprite", Placeholder("Mystic Card"));
            assigned.AddPersistentListener((Action<LootItemData>)background.UpdateItem);
            assigned.AddPersistentListener((Action<LootItemData>)Element("Image", card.transform, 850, 440).AddComponent<ItemImageManager>().UpdateItem);
            assigned.AddPersistentListener((Action<LootItemData>)Label("Name", card.transform, string.Empty, 850, 400).gameObject.AddComponent<ItemNameManager>().UpdateItem);
            assigned.AddPersistentListener((Action<LootItemData>)Label("Type", card.transform, string.Empty, 850, 370).gameObject.AddComponent<ItemTypeManager>().UpdateItem);
            var levelText = Label("Level", card.transform, string.Empty, 1000, 400);
            assigned.AddPersistentListener((Action<LootItemData>)levelText.gameObject.AddComponent<ItemLevelIndicator>().Set("_levelText", levelText).UpdateItem);
            // The bool from _onConsumableItemAssigned goes straight to SetActive on the level
            // label, so the card manager decides when the level is shown.
            Event(manager, "_onConsumableItemAssigned").AddPersistentListener((Action<bool>)levelText.gameObject.SetActive);
            assigned.AddPersistentListener((Action<LootItemData>)Label("Description", card.transform, string.Empty, 850, 340).gameObject.AddComponent<ItemDescriptionManager>().UpdateItem);

            var dice = Element("Dice", card.transform, 850, 310);
            // The DiceManager creates its faces from the card's die face prefab under its own
            // transform, which it gets as _dieParentTransform.
            assigned.AddPersistentListener((Action<LootItemData>)dice.AddComponent<DiceManager>()
                .Set("_dieImagePrefab", DieFacePrefab())
                .Set("_dieParentTransform", dice.transform).UpdateItem);

            var stats = Element("Stats", card.transform, 850, 280).AddComponent<StatModificationsManager>();
            float x = 850;
            // The stat labels sit at x 850, 910 and 970. Each one is driven by its own int event
            // on the stats manager, not by the assignment event directly.
            foreach (var (name, field) in new[] { ("Health", "_healthModificationEvent"), ("Armor", "_armorModification"), ("Movement", "_movementModification") })
            {
                var text = Label(name, stats.transform, string.Empty, x, 280);
                Event(stats, field).AddPersistentListener((Action<int>)text.gameObject.AddComponent<StatModificationItem>().Set("_statTextItem", text).UpdateStat);
                x += 60;
            }
            assigned.AddPersistentListener((Action<LootItemData>)stats.UpdateItem);

            // Each ability is shown from AbilityPrefab. Passive abilities get a single label of
            // their own below it.
            assigned.AddPersistentListener((Action<LootItemData>)Element("Abilities", card.transform, 850, 250).AddComponent<AbilityManager>()
                .Set("_abilityPrefab", AbilityPrefab()).UpdateItem);
            assigned.AddPersistentListener((Action<LootItemData>)Label("Passive Abilities", card.transform, string.Empty, 850, 220).gameObject.AddComponent<PassiveAbilitiesManager>().UpdateItem);
        }

        /// <summary>A die face of the card: one picture per face.</summary>
        static GameObject DieFacePrefab()
        {
            var prefab = Engine.CreatePrefab("Die Face");
            var face = prefab.AddComponent<DieFaceItem>();
            // There are seventeen face fields, each given a placeholder named in readable spaced
            // words, such as "Block Bonus X2". The slot and builder dice use enum names instead.
            foreach (var (field, art) in new[] { ("_blockBonus", "Block Bonus"), ("_blockBonusX2", "Block Bonus X2"), ("_blueSpecial", "Blue Special"), ("_greenSpecial", "Green Special"),
                ("_heal", "Heal"), ("_healX2", "Heal X2"), ("_magicBonus", "Magic Bonus"), ("_meleeBonus", "Melee Bonus"), ("_movementBonus", "Movement Bonus"),
                ("_movementBonusX2", "Movement Bonus X2"), ("_powerBonus", "Power Bonus"), ("_powerBonusX2", "Power Bonus X2"), ("_rangeBonus", "Range Bonus"),
                ("_redSpecial", "Red Special"), ("_skull", "Skull"), ("_skullX2", "Skull X2"), ("_wildSpecial", "Wild Special") })
                face.Set(field, Placeholder(art));
            return prefab;
        }

        /// <summary>An ability of the card: icon, name and description.</summary>
        static GameObject AbilityPrefab()
        {
            var prefab = Engine.CreatePrefab("Ability");
            // Assigning an ability raises one event that updates the icon, name and description
            // together.
            var assigned = Event(prefab.AddComponent<AbilityItemManager>(), "_onAbilityAssigned");
            assigned.AddPersistentListener((Action<AbilityData>)Element("Icon", prefab.transform).AddComponent<AbilityItemIconManager>().UpdateAbility);
            assigned.AddPersistentListener((Action<AbilityData>)Label("Name", prefab.transform, string.Empty).gameObject.AddComponent<AbilityItemNameManager>().UpdateAbility);
            assigned.AddPersistentListener((Action<AbilityData>)Label("Description", prefab.transform, string.Empty).gameObject.AddComponent<AbilityItemDescriptionManager>().UpdateAbility);
            return prefab;
        }

        /// <summary>
        /// The item bar: the backpack equipped (dropped on its picture), its name, description and stat changes, the
        /// way to take it off, and one slot per pocket for the consumables dropped on them.
        /// </summary>
        static void BuildBackpack(Transform panel)
        {
            var equipped = Element("Pack", panel, 200, 200);
            // BackpackImage is not kept in a variable. It is looked up again with GetComponent
            // when its update listener is wired.
            equipped.AddComponent<BackpackImage>();
            equipped.AddComponent<BackpackDropHandler>();
            var backpack = equipped.AddComponent<BackpackManager>();
            var information = equipped.AddComponent<BackpackInformation>();
            Event(backpack, "_onBackpackEquippedChanged").AddPersistentListener((Action<LootItemData>)information.UpdateEquippedBackpack);
            Event(information, "_onBackpackImageUpdate").AddPersistentListener((Action<Sprite>)equipped.GetComponent<BackpackImage>().UpdateSelectedBackpack);
            Event(information, "_onBackpackTitleUpdate").AddPersistentListener(Setter(Label("Title", panel, string.Empty, 370, 200), "text"));
            Event(information, "_onBackpackDescriptionUpdate").AddPersistentListener(Setter(Label("Description", panel, string.Empty, 370, 170), "text"));
            float x = 370;
            // The three stat labels sit at x 370, 430 and 490 on y 140. Each
            // StatModificationDisplay takes its int from BackpackInformation and writes both the
            // text and the color of its own label.
            foreach (var (name, field) in new[] { ("Health", "_onHealthModificationUpdate"), ("Armor", "_onArmorModificationUpdate"), ("Movement", "_onMovementModificationUpdate") })
            {
                var text = Label(name, panel, string.Empty, x, 140);
                var display = text.gameObject.AddComponent<StatModificationDisplay>();
                Event(display, "_onValueUpdate").AddPersistentListener(Setter(text, "text"));
                Event(display, "_onValueColorUpdate").AddPersistentListener(Setter(text, "color"));
                Event(information, field).AddPersistentListener((Action<int>)display.UpdateValue);
                x += 60;
            }
            // BackpackUnequip lives on the panel and is handed the BackpackManager it unequips
            // through. The Unequip button calls it directly.
            var unequip = panel.gameObject.AddComponent<BackpackUnequip>().Set("_backpackManager", backpack);
            Button("Unequip", panel, (Action)unequip.UnequipBackpack, 200, 140);

            var slots = Element("Item Slots", panel, 200, 100, 400, 40);
            slots.AddComponent<ConsumableitemDropHandler>();
            // The pocket slots are created from ItemSlotPrefab under the "Item Slots" object,
            // which also accepts dropped consumables.
            var slotManager = slots.AddComponent<GuildHall.ConsumableItems.SlotManager>()
                .Set("_itemSlotParent", slots.transform)
                .Set("_itemSlotPrefab", ItemSlotPrefab());

            var communication = panel.GetComponent<BackpackEquipCommunication>();
            // Equipping stores the backpack in the manager's CurrentlyEquippedBackpack first, then
            // updates the pocket slots from it, in the order the listeners are added.
            Event(communication, "_onBackpackEquipped").AddPersistentListener(Setter(backpack, "CurrentlyEquippedBackpack"));
            Event(communication, "_onBackpackEquipped").AddPersistentListener((Action<LootItemData>)slotManager.UpdateEquippedBackpack);
            // Unequipping clears the backpack in the manager and tells the slot manager, in that
            // order.
            Event(communication, "_onBackpackUnequipped").AddPersistentListener((Action)backpack.UnequipBackpack);
            Event(communication, "_onBackpackUnequipped").AddPersistentListener((Action)slotManager.BackpackUnequipped);
            Event(communication, "_onItemEquipChanged").AddPersistentListener((Action)slotManager.UpdateItemEquipSlots);
        }

        /// <summary>A pocket of the backpack: the consumable in it and how many; a click puts them back.</summary>
        static GameObject ItemSlotPrefab()
        {
            var prefab = Engine.CreatePrefab("Item Slot");
            prefab.AddComponent<Image>();
            prefab.AddComponent<Button>();
            var slot = prefab.AddComponent<ItemSlot>();
            var item = Element("Item", prefab.transform).AddComponent<Image>();
            // The item picture starts hidden and is shown or hidden by the slot's
            // _onObjectPresent. The count label is its child, so it hides along with it.
            item.gameObject.SetActive(false);
            var count = Label("Count", item.transform, string.Empty);
            Event(slot, "_onObjectPresent").AddPersistentListener((Action<bool>)item.gameObject.SetActive);
            Event(slot, "_onItemImageUpdate").AddPersistentListener(Setter(item, "sprite"));
            Event(slot, "_onItemCountUpdate").AddPersistentListener(Setter(count, "text"));
            var unequip = prefab.AddComponent<GuildHall.ConsumableItems.UnequipItem>().Set("_itemSlot", slot);
            // A click on the pocket's button calls UnequipConsumableItem on the UnequipItem given
            // this same ItemSlot.
            prefab.GetComponent<Button>().onClick.AddPersistentListener((Action)unequip.UnequipConsumableItem);
            return prefab;
        }
    }
}
