/*
 * Wires the hero builder's panels. Every display of the chosen hero subscribes to the panel's
 * hero-information-updated event, so one update refreshes the card, description, die, attack
 * pattern and unit card together. The four gear slots are built here and routed through the
 * panel's equip slot communication, and the hero token bar is made interactable only while its
 * animation shows it. Throughout, private fields are filled by name with placeholder art or
 * prefabs built here, and listeners are added as persistent listeners on events reached by field
 * name. The seventeen die face sprites come from one shared helper, used by both the slot die
 * faces and the builder's dice.
 */
using System;
using Assets._GARRALIA_Assets.Runtime_Systems.Meta_World.Scripts.First_Pass.Hero_Builder;
using GuildHall;
using GuildHall.Communications;
using GuildHall.EquipSlots;
using GuildHall.Generic;
using GuildHall.HeroBuilderHeroSelection;
using GuildHall.HeroInformation;
using GuildHall.HeroInformation.Description;
using Loot;
using SolroRel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The hero builder's view of the hero chosen: name and specialties, the die of the hero's faces, the attack
        /// pattern, the 3D model, the lounging models of the unlocked heroes in the hall, and the unit card.
        /// </summary>
        static void BuildHeroInformation(Transform panel)
        {
            // Persistent listeners run in the order they are added, so on each update the five
            // change methods below run first, then the description, die, pattern and unit card.
            var updated = Event(panel.GetComponent<HeroInformationCommunication>(), "_onHeroInformationUpdated");

            var information = Element("Hero Card", panel, 200, 340).AddComponent<HeroInformationManager>();
            updated.AddPersistentListener((Action)information.ChangeUnit);
            updated.AddPersistentListener((Action)information.ChangeArmor);
            updated.AddPersistentListener((Action)information.ChangeCrystal);
            updated.AddPersistentListener((Action)information.ChangeTrinket);
            updated.AddPersistentListener((Action)information.ChangeWeapon);

            var description = Element("Description", panel, 200, 300).AddComponent<HeroDescriptionManager>();
            // Each tuple pairs a description event with a label and its height: the labels stack
            // 30 apart, from y 300 down to 180, and each event writes its string straight into its
            // label's text.
            foreach (var (field, name, y) in new[] { ("_onUnitNameChange", "Name", 300), ("_onUnitDescriptionChange", "Summary", 270),
                ("_onUnitArmorClassChange", "Armor Class", 240), ("_onUnitWeaponSpecialtyChange", "Weapons", 210), ("_onUnitClassSpecialtyChange", "Crystals", 180) })
                Event(description, field).AddPersistentListener(Setter(Label(name, description.transform, string.Empty, 200, y), "text"));
            updated.AddPersistentListener((Action)description.UpdateUnit);

            var die = Element("Die", panel, 420, 300, 44, 44).AddComponent<HeroDieManager>();
            // Fills the six fields _d2Prefab through _d12Prefab. For example, 8 gives _d8Prefab,
            // which holds an eight-face die from DiePrefab(8).
            foreach (int faces in new[] { 2, 4, 6, 8, 10, 12 }) die.Set("_d" + faces + "Prefab", DiePrefab(faces));
            updated.AddPersistentListener((Action)die.UpdateDiceObject);

            var pattern = Element("Attack Pattern", panel, 500, 300).AddComponent<AttackPatternManager>();
            pattern.Set("_attackPatternImageDisplay", Element("Pattern", pattern.transform, 500, 300).AddComponent<Image>())
                .Set("_attackPatternText", Label("Pattern Text", pattern.transform, string.Empty, 500, 270));
            // The field name is an underscore, the lowercased weapon and "PatternImage", so
            // "Greatsword" fills _greatswordPatternImage.
            foreach (var weapon in new[] { "Axe", "Bow", "Crossbow", "Dagger", "Greatsword", "Hammer", "Lance", "Staff", "Sword" })
                pattern.Set("_" + weapon.ToLowerInvariant() + "PatternImage", Placeholder(weapon + " Pattern"));
            updated.AddPersistentListener((Action)pattern.UpdateHero);
            // The unit card subscribes to the same event through this panel's
            // HeroInformationCommunication, so it must be built on this panel.
            BuildHeroCard(panel);

            // The model stands in the hall, in front of the hero builder's camera shot.
            new GameObject("Hero Builder Model").AddComponent<HeroModelManager>();
            // The lounge is a root object of its own, not a child of the UI panel.
            var lounge = new GameObject("Hero Lounge").transform;
            // Each pair gives the child's name and the identifier string that is written to its
            // CharacterLoungingUnlock.
            foreach (var (name, identifier) in new[] { ("Brannoc", "f400eb43-56cc-4952-8f4c-7133b0682e1d"), ("Ysolde", "18302499-538f-4fc1-ac50-aace03368229"), ("Corwin", "5b8e2c41-93d7-4f0a-b6e2-2a7c1d9e4f63") })
            {
                var lounging = new GameObject(name);
                // Passing false keeps the child's local transform values as they are, instead of
                // keeping its world position.
                lounging.transform.SetParent(lounge, false);
                lounging.AddComponent<CharacterLoungingUnlock>().Set("_characterIdentifier", identifier);
            }
        }

        /// <summary>
        /// The hero's four gear slots (an item dropped on a slot is equipped, a right click takes it off) and the
        /// button that takes all gear off every hero.
        /// </summary>
        static void BuildEquipSlots(Transform panel)
        {
            // The manager sits on the panel itself. The communication gets it as a field and also
            // forwards its equip and unequip events to it.
            var manager = panel.gameObject.AddComponent<EquipSlotsManager>();
            var communication = panel.GetComponent<EquipSlotCommunication>().Set("_equipSlotsManager", manager);
            Event(communication, "_onItemEquipped").AddPersistentListener((Action<LootItemData>)manager.EquipItem);
            Event(communication, "_onItemUnequipped").AddPersistentListener((Action<LootItemData>)manager.UnequipItem);

            // A single die face prefab is shared by the dice strips of all four slots.
            var dieFace = Engine.CreatePrefab("Die Face");
            dieFace.AddComponent<Image>();
            WithDieFaceSprites(dieFace.AddComponent<DieFaceImage>());
            float x = 200;
            // The slots run along y 220 at x 200, 370, 540 and 710. Each slot's SlotManager goes
            // into the manager field for that item type.
            foreach (var (type, field) in new[] { (ItemType.Weapon, "_weaponSlotManager"), (ItemType.Armor, "_armorSlotManager"), (ItemType.Crystal, "_crystalSlotManager"), (ItemType.Trinket, "_trinketSlotManager") })
            {
                manager.Set(field, EquipSlot(panel, type, x, 220, dieFace));
                x += 170;
            }

            // The window comes up on its own canvas: UnequipAllHeroes does not parent it.
            var window = ModalWindowPrefab();
            window.AddComponent<Canvas>();
            var unequipAll = Button("Unequip All", panel, null, 200, 120);
            // The global:: qualifier selects the top-level EquipSlots namespace rather than the
            // GuildHall.EquipSlots namespace brought into scope by the usings.
            var heroes = unequipAll.gameObject.AddComponent<global::EquipSlots.UnequipAllHeroes>()
                .Set("_modalWindow", window)
                .Set("_modalWindowButtons", ModalWindowButtonPrefab());
            // The button is created without an action because its handler lives on a component
            // added to the button's own object afterwards.
            unequipAll.onClick.AddPersistentListener((Action)heroes.UnequipEverything);
        }

        /// <summary>
        /// The low bar of hero tokens, to choose the hero shown in the builder. It can be used while its animation
        /// shows it.
        /// </summary>
        static void BuildHeroTokens(Transform panel)
        {
            var group = panel.GetComponent<CanvasGroup>();
            var receiver = panel.GetComponent<LowBarHeroSelectionAnimationController>();
            // A bound constant argument makes one setter serve both events: _onShow writes true to
            // interactable and _onHide writes false.
            Event(receiver, "_onShow").AddPersistentListener(Setter(group, "interactable"), true);
            Event(receiver, "_onHide").AddPersistentListener(Setter(group, "interactable"), false);

            // The token template is given to HeroPopulation as _heroTokenPrefab. It is not placed
            // in the scene here.
            var prefab = Engine.CreatePrefab("Hero Token");
            prefab.AddComponent<Image>();
            var noGear = Element("No Gear", prefab.transform).AddComponent<Image>();
            noGear.sprite = Placeholder("No Gear");
            var token = prefab.AddComponent<HeroToken>()
                .Set("_canvasGroup", prefab.AddComponent<CanvasGroup>())
                .Set("_heroImage", Element("Hero Image", prefab.transform).AddComponent<Image>())
                .Set("_heroNoGearImage", noGear);
            // The click listener targets the HeroToken on the same object, so a click on a token
            // selects that token's hero.
            prefab.AddComponent<Button>().onClick.AddPersistentListener((Action)token.HeroSelected);

            var tokens = Element("Tokens", panel, 300, 60);
            // The same "Tokens" object hosts the population and serves as the parent of its
            // tokens.
            tokens.AddComponent<HeroPopulation>()
                .Set("_heroTokenPrefab", prefab)
                .Set("_tokenParent", tokens.transform);
        }

        /// <summary>
        /// A gear slot: its background lights up on hover; the item's image, rarity border and die faces follow
        /// the item assigned.
        /// </summary>
        static SlotManager EquipSlot(Transform panel, ItemType type, float x, float y, GameObject dieFacePrefab)
        {
            // The slot is an 80 by 80 square named after the item type, for example "Weapon".
            var go = Element(type.ToString(), panel, x, y, 80, 80);
            // One sprite serves as both the starting image and _unselectedBackground, so a slot
            // that has not been hovered looks the same as one the pointer has left.
            var unselected = Placeholder("Slot");
            go.AddComponent<Image>().sprite = unselected;
            var background = go.AddComponent<GuildHall.EquipSlots.BackgroundManager>()
                .Set("_selectedBackground", Placeholder("Slot Selected"))
                .Set("_unselectedBackground", unselected);
            var slot = go.AddComponent<SlotManager>().Set("_itemTypeAllowed", type);
            go.AddComponent<SlotDropHandler>();
            go.AddComponent<ItemSelection>();
            var unequip = go.AddComponent<UnequipItem>();
            Event(go.AddComponent<RightClick>(), "_rightClickEvent").AddPersistentListener((Action)unequip.Unequip);
            Event(slot, "_onHoverEnter").AddPersistentListener((Action)background.Selected);
            Event(slot, "_onHoverExit").AddPersistentListener((Action)background.Unselect);
            // This one assignment event fans out to the item image, the rarity border and the dice
            // strip built below.
            var assigned = Event(slot, "_onLootItemAssigned");

            var image = Element("Item Image", go.transform, x, y, 80, 80).AddComponent<Image>();
            image.sprite = Placeholder(type + " Slot");
            // The type placeholder is drawn with a nearly transparent white tint and is also kept
            // as the ItemImage default.
            image.color = new Color(1f, 1f, 1f, .05882353f);
            assigned.AddPersistentListener((Action<LootItemData>)image.gameObject.AddComponent<ItemImage>().Set("_defaultImage", image.sprite).UpdateItem);

            var border = Element("Rarity Border", go.transform, x, y, 80, 80).AddComponent<Image>();
            border.sprite = Placeholder("Common Border");
            // The common border sprite is both the starting sprite and _commonBorder. The rare and
            // mystic borders get their own placeholders.
            assigned.AddPersistentListener((Action<LootItemData>)border.gameObject.AddComponent<RarityBorder>()
                .Set("_commonBorder", border.sprite)
                .Set("_rareBorder", Placeholder("Rare Border"))
                .Set("_mysticBorder", Placeholder("Mystic Border")).UpdateItem);

            // The dice strip sits 50 units below the slot and is 80 by 20, filled from the shared
            // die face prefab.
            var dice = Element("Dice", go.transform, x, y - 50, 80, 20).AddComponent<ItemDiceManager>().Set("_dieImagePrefab", dieFacePrefab);
            assigned.AddPersistentListener((Action<LootItemData>)dice.UpdateItem);
            // The SlotManager is returned, not the object, so the caller can store it in the equip
            // slots manager.
            return slot;
        }

        /// <summary>A die of the hero builder: one sprite renderer per face.</summary>
        static GameObject DiePrefab(int faces)
        {
            var prefab = Engine.CreatePrefab("D" + faces, false);
            // There is one renderer per face, in order: a D6 gets six children named "Face 1" to
            // "Face 6", stored at indexes 0 to 5.
            var renderers = new SpriteRenderer[faces];
            for (int i = 0; i < faces; i++)
            {
                var face = new GameObject("Face " + (i + 1));
                face.transform.SetParent(prefab.transform, false);
                renderers[i] = face.AddComponent<SpriteRenderer>();
            }
            WithDieFaceSprites(prefab.AddComponent<DieDisplay>())
                .Set("_numberOfFaces", faces)
                .Set("_spriteRenderers", renderers);
            return prefab;
        }

        /// <summary>The art of each die face, named after the face, on a component that draws die faces.</summary>
        static T WithDieFaceSprites<T>(T component) where T : Component
        {
            // There are seventeen field and face pairs, and each field gets a placeholder named
            // after the face's enum name. For example, _rangeBonus gets the placeholder named
            // "RangedBonus".
            foreach (var (field, face) in new[]
            {
                ("_powerBonus", ActionDiceFace.PowerBonus), ("_powerBonusX2", ActionDiceFace.PowerBonusX2), ("_blockBonus", ActionDiceFace.BlockBonus),
                ("_blockBonusX2", ActionDiceFace.BlockBonusX2), ("_movementBonus", ActionDiceFace.MovementBonus), ("_movementBonusX2", ActionDiceFace.MovementBonusX2),
                ("_heal", ActionDiceFace.Heal), ("_healX2", ActionDiceFace.HealX2), ("_skull", ActionDiceFace.Skull), ("_skullX2", ActionDiceFace.SkullX2),
                ("_redSpecial", ActionDiceFace.RedSpecial), ("_blueSpecial", ActionDiceFace.BlueSpecial), ("_greenSpecial", ActionDiceFace.GreenSpecial),
                ("_wildSpecial", ActionDiceFace.WildSpecial), ("_meleeBonus", ActionDiceFace.MeleeBonus), ("_rangeBonus", ActionDiceFace.RangedBonus),
                ("_magicBonus", ActionDiceFace.MagicBonus),
            })
                component.Set(field, Placeholder(face.ToString()));
            // The same component is returned so callers can keep chaining Set calls on it.
            return component;
        }
    }
}
