/*
 * Exercises the hero builder reached from a new game's guild hall: the chosen hero's text, die
 * faces, attack pattern and model, and the equip slots' images, borders and dice as items are
 * equipped, replaced, refused, removed by right click or cleared with Unequip All. InHeroBuilder
 * opens each test's GameRun with one hero chosen. The tests equip through MetaInformation's
 * selected hero or through drop events, then read the result from the scene dump or from the hero.
 * Each returned GameRun is disposed by its test's using block.
 */
using System.Linq;
using Example;
using GuildHall.Inventory;
using Loot;
using Meta.MetaInformation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HeroBuilderTests
    {
        /// <summary>
        /// Prefix of the click command for a hero token; the appended number is the token's index,
        /// starting at 1.
        /// </summary>
        const string Token = "click Canvas/Hero Tokens/Tokens/Hero Token(Clone)#";
        const string Slots = "Canvas/Equip Slots/";

        /// <summary>
        /// Looks up loot data by its identifier in Ids.
        /// </summary>
        static LootItemData Item(string identifier) { return LootAccess.Instance.GetLootItemFromIdentifier(identifier); }

        /// <summary>A new game in the hero builder, with the hero of the Nth token chosen (1 Brannoc, 2 Ysolde).</summary>
        static GameRun InHeroBuilder(int hero)
        {
            var game = new GameRun();
            game.EnterGuildHall();
            // A frame runs after opening the builder and again after choosing a token, before the
            // caller reads anything.
            game.Do("click Canvas/Navigation/Hero Builder/Button", "frames 1", Token + hero, "frames 1");
            return game;
        }

        /// <summary>The faces drawn on the hero builder's die, blank ones as "-".</summary>
        static string[] FacesShown()
        {
            // Faces come back in the die's child order; a face with no sprite is written "-".
            return GameObject.Find("Canvas/Hero Information/Die").GetComponentsInChildren<SpriteRenderer>()
                .Select(face => face.sprite == null ? "-" : face.sprite.name).ToArray();
        }

        [Fact]
        public void ChosenHeroShowsItsCrystalLevelFacesOrElseItsNonePathFaces()
        {
            using (var game = InHeroBuilder(1))
            {
                string shown = game.Do("show");
                Assert.Contains("Canvas/Hero Information/Description/Name \"Brannoc\"", shown);
                Assert.Contains("Canvas/Hero Information/Description/Weapons \"Axe, Sword\"", shown);
                Assert.Contains("Canvas/Hero Information/Description/Crystals \"Red\"", shown);
                // These are the faces with nothing equipped.
                Assert.Equal(new[] { "PowerBonus", "BlockBonus", "MovementBonus", "Heal" }, FacesShown());
                Assert.NotNull(GameObject.Find("Hero Lounge/Ysolde"));
                Assert.Null(GameObject.Find("Hero Lounge/Corwin"));

                MetaInformation.Instance.CurrentlySelectedHero.EquipItem(Item(Ids.IronSword));
                MetaInformation.Instance.CurrentlySelectedHero.EquipItem(Item(Ids.EmberCrystal));
                game.Do("frames 1");
                // With the sword and the ember crystal equipped, the faces become PowerBonus, two
                // RedSpecial and one blank, a frame after equipping.
                Assert.Equal(new[] { "PowerBonus", "RedSpecial", "RedSpecial", "-" }, FacesShown());
                Assert.Contains("Canvas/Hero Information/Attack Pattern/Pattern [image Sword Pattern, alpha 1.00]", game.Do("show"));
                // The builder's model shows only the equipped weapon: Sword active and Axe
                // inactive.
                var model = GameObject.Find("Hero Builder Model").transform.GetChild(0);
                Assert.True(model.Find("Sword").gameObject.activeSelf);
                Assert.False(model.Find("Axe").gameObject.activeSelf);
            }
        }

        [Fact]
        public void SlotShowsItsItemTakesTheNextOneInsteadAndEmptiesOnRightClick()
        {
            using (var game = InHeroBuilder(1))
            {
                var hero = MetaInformation.Instance.CurrentlySelectedHero;
                hero.EquipItem(Item(Ids.ShortBow));
                Assert.Contains(Slots + "Weapon/Rarity Border [image Rare Border, alpha 1.00]", game.Do("show"));
                // The sword goes into the slot the bow held and replaces it: image, border and the
                // single die face all follow the sword.
                hero.EquipItem(Item(Ids.IronSword));
                string shown = game.Do("frames 1", "show");
                Assert.Contains(Slots + "Weapon/Item Image [image Iron Sword, alpha 1.00]", shown);
                Assert.Contains(Slots + "Weapon/Rarity Border [image Common Border, alpha 1.00]", shown);
                Assert.Contains(Slots + "Weapon/Dice/Die Face(Clone) [image PowerBonus, alpha 1.00]", shown);

                // A right click empties the slot: the hero has no weapon, the placeholder shows at
                // alpha 0.06 and no dice remain.
                shown = game.Do("click right " + Slots + "Weapon", "frames 1", "show");
                Assert.Null(hero.EquippedWeaponItem);
                Assert.Contains(Slots + "Weapon/Item Image [image Weapon Slot, alpha 0.06]", shown);
                Assert.DoesNotContain(Slots + "Weapon/Dice/", shown);
            }
        }

        [Fact]
        public void SlotRefusesAnItemOfAnotherType()
        {
            using (var game = InHeroBuilder(1))
            {
                // An inventory tile as the inventory window makes them, dragged onto the slots.
                var tile = new GameObject("Tile", typeof(RectTransform));
                tile.AddComponent<CanvasGroup>();
                tile.AddComponent<InventoryItem>().Set("_characterEquipImage", new GameObject("Equipped By").AddComponent<Image>()).LootItem = Item(Ids.ChainHauberk);
                tile.AddComponent<InventoryItemDragHandler>();
                // The drop event carries the tile as the dragged object, as if the pointer had let
                // it go over the slot.
                var drag = new PointerEventData(EventSystem.current) { pointerDrag = tile };

                // Armor dropped on the Weapon slot changes nothing; dropped on the Armor slot it
                // is equipped.
                ExecuteEvents.Execute(GameObject.Find(Slots + "Weapon"), drag, ExecuteEvents.dropHandler);
                var hero = MetaInformation.Instance.CurrentlySelectedHero;
                Assert.Null(hero.EquippedWeaponItem);
                Assert.Null(hero.EquippedArmorItem);
                Assert.Contains(Slots + "Weapon/Item Image [image Weapon Slot, alpha 0.06]", game.Do("show"));

                ExecuteEvents.Execute(GameObject.Find(Slots + "Armor"), drag, ExecuteEvents.dropHandler);
                Assert.Equal("Chain Hauberk", hero.EquippedArmorItem.Name);
            }
        }

        [Fact]
        public void UnequipAllTakesEveryHerosGearOffOnceConfirmed()
        {
            using (var game = InHeroBuilder(2))
            {
                MetaInformation.Instance.CurrentlySelectedHero.EquipItem(Item(Ids.ShortBow));
                MetaInformation.Instance.CurrentlySelectedHero.EquipItem(Item(Ids.LeatherJerkin));
                // Ysolde gets a bow and a jerkin, then Brannoc is chosen and gets a sword and a
                // crystal, so both heroes carry gear before Unequip All.
                game.Do(Token + 1, "frames 1");
                MetaInformation.Instance.CurrentlySelectedHero.EquipItem(Item(Ids.IronSword));
                MetaInformation.Instance.CurrentlySelectedHero.EquipItem(Item(Ids.EmberCrystal));

                Assert.Contains("Modal Window(Clone)/Title \"Are You Sure?\"", game.Do("click " + Slots + "Unequip All", "frames 1", "show"));
                // The second button of the confirmation modal confirms; afterwards the modal is
                // gone.
                game.Do("click Modal Window(Clone)/Buttons/Modal Window Button(Clone)#2", "frames 1");
                Assert.Null(GameObject.Find("Modal Window(Clone)"));
                // Every hero's level must be 0, not only the selected one's, and both slots show
                // their placeholders.
                Assert.All(MetaInformation.Instance.AvailableHeroes, hero => Assert.Equal(0, hero.HeroLevel));
                string shown = game.Do("show");
                Assert.Contains(Slots + "Weapon/Item Image [image Weapon Slot, alpha 0.06]", shown);
                Assert.Contains(Slots + "Crystal/Item Image [image Crystal Slot, alpha 0.06]", shown);
            }
        }
    }
}
