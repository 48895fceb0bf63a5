/*
 * Drives the guild hall's hero builder and item bar through GameRun's text commands (click, drag,
 * frames, show) and checks both the dumped screen and the data objects behind it. Each test starts
 * a fresh GameRun, enters the guild hall and opens a screen. Tile then turns a show dump into the
 * exact path of an item's tile, so later clicks and drags reach that tile. Select changes
 * MetaInformation's current hero, and the tiles' enabled state is then read for that hero.
 * EnabledGear and the sibling-order query read InventoryItemManagement's tiles directly. In the
 * dump, a tile's alpha of 1.00 or 0.50 is how the tests tell an open tile from a closed one.
 */
using System.Linq;
using DataStorage.Inventory;
using Example;
using GuildHall.Inventory;
using GuildHall.MetaStateData;
using GuildHall.QuestSelectionData;
using Loot;
using Meta.MetaInformation;
using Xunit;

namespace Game.Tests
{
    public class InventoryTests
    {
        /// <summary>
        /// Path prefixes used in the show dump for item tiles and for the filter buttons. Tile
        /// matches lines on the first one, and filter clicks append a group and a name such as
        /// Equipment/Armor.
        /// </summary>
        const string Tiles = "Canvas/Inventory Window/Items/";
        const string Filters = "Canvas/Inventory Window/Filters/";

        /// <summary>The path that `show` gives the picture of an item's tile, which a click or drag reaches the tile through.</summary>
        static string Tile(string shown, string item)
        {
            // Takes the first dump line under Tiles whose image is the item and keeps the text
            // before " [", which is the tile's path. First throws when no such line exists, so a
            // missing tile fails the test here. The comma after the name makes the match end at
            // the name, so an item whose name only begins with it is not taken.
            return shown.Split('\n').First(line => line.StartsWith(Tiles) && line.Contains("[image " + item + ",")).Split(" [")[0];
        }

        /// <summary>
        /// Single throws unless exactly one available hero has that unit name. The build is
        /// returned so tests can read its equipped items after clicks.
        /// </summary>
        static HeroBuild Select(string hero)
        {
            var build = MetaInformation.Instance.AvailableHeroes.Single(h => h.HeroUnit.Name == hero);
            MetaInformation.Instance.CurrentlySelectedHero = build;
            return build;
        }

        static string[] EnabledGear()
        {
            // Names of the enabled tiles, without backpacks and consumables so only gear is
            // compared. They are sorted by name so the assertion does not depend on tile order.
            return UnityEngine.Object.FindObjectOfType<InventoryItemManagement>().InventoryItems
                .Where(tile => tile.ItemEnabled && tile.LootItem.Type != ItemType.Backpack && tile.LootItem.Type != ItemType.Consumable)
                .Select(tile => tile.LootItem.Name).OrderBy(name => name).ToArray();
        }

        [Fact]
        public void HeavyArmourStaysOffALightHeroAndANewWeaponFreesTheOldOne()
        {
            using (var game = new GameRun())
            {
                // A knife brought home from a quest, before the hall is entered.
                game.RunUntilScene(Scenes.MainMenu);
                // Opens the load screen, picks the first profile and starts a new game, so the
                // item added next belongs to that fresh save.
                game.Do("click Canvas/Load", "click Canvas/Load Screen(Clone)/Profiles/Profile Button(Clone)#1", "click Canvas/Load Screen(Clone)/Save Slots/New Game");
                PlayerInventory.Instance.AddItemToInventory(LootAccess.Instance.GetLootItemFromIdentifier(Ids.HuntingKnife));
                game.RunUntilScene(Scenes.GuildHall);
                game.Do("frames 1", "click Canvas/Navigation/Hero Builder/Button");
                var ysolde = Select("Ysolde");

                string shown = game.Do("click " + Filters + "Equipment/Armor", "show");
                string hauberk = Tile(shown, "Chain Hauberk");
                // Alpha 0.50 marks the hauberk's tile as closed to Ysolde, and the two clicks that
                // follow must leave her armour slot empty.
                Assert.Contains(hauberk + " [image Chain Hauberk, alpha 0.50]", shown);
                // Equips take two clicks on a tile in these tests; the same pair on the knife
                // below does equip it.
                game.Do("click " + hauberk, "click " + hauberk);
                Assert.Null(ysolde.EquippedArmorItem);

                shown = game.Do("click " + Filters + "Equipment/Weapon", "show");
                string knife = Tile(shown, "Hunting Knife"), bow = Tile(shown, "Short Bow");
                game.Do("click " + knife, "click " + knife);
                Assert.Equal("Hunting Knife", ysolde.EquippedWeaponItem.Name);
                // Equipping the bow replaces the knife. The bow's tile then shows alpha 0.50 and
                // the knife's tile goes back to 1.00.
                shown = game.Do("click " + bow, "click " + bow, "show");
                Assert.Equal("Short Bow", ysolde.EquippedWeaponItem.Name);
                Assert.Contains(knife + " [image Hunting Knife, alpha 1.00]", shown);
                Assert.Contains(bow + " [image Short Bow, alpha 0.50]", shown);
            }
        }

        [Fact]
        public void GearFitsTheHerosArmourClassWeaponTypesAndCrystalColours()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                game.Do("frames 1", "click Canvas/Navigation/Hero Builder/Button");
                Select("Brannoc");
                // Brannoc gets no armour from the starting inventory and only the Ember Crystal,
                // while the Lucky Coin is the one item open to both heroes.
                Assert.Equal(new[] { "Ember Crystal", "Iron Sword", "Lucky Coin" }, EnabledGear());
                Select("Ysolde");
                Assert.Equal(new[] { "Leather Jerkin", "Lucky Coin", "Short Bow", "Tide Crystal" }, EnabledGear());
            }
        }

        [Fact]
        public void GearWornByOneHeroIsClosedToAnother()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                game.Do("frames 1", "click Canvas/Navigation/Hero Builder/Button");
                var brannoc = Select("Brannoc");
                string coin = Tile(game.Do("click " + Filters + "Equipment/Trinket", "show"), "Lucky Coin");
                // Brannoc now wears the coin. Ysolde's two clicks on it must then neither equip it
                // nor take it off him.
                game.Do("click " + coin, "click " + coin, "frames 20");
                var ysolde = Select("Ysolde");
                Assert.Contains(coin + " [image Lucky Coin, alpha 0.50]", game.Do("click " + coin, "click " + coin, "show"));
                Assert.Null(ysolde.EquippedTrinketItem);
                Assert.Equal("Lucky Coin", brannoc.EquippedTrinketItem.Name);
            }
        }

        [Fact]
        public void SmallPackTakesTwoStacksAndTakingItOffEmptiesIt()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                // The Small Pack is dropped on the Pack slot first, because the Item Slots that
                // consumables are dragged into exist only while a pack is worn (see the unequip at
                // the end).
                string shown = game.Do("frames 1", "click Canvas/Navigation/Item Bar/Button", "show");
                game.Do("drag " + Tile(shown, "Small Pack") + " Canvas/Backpack/Pack");
                // Each consumable is found under its own filter before the drag, since Tile can
                // only find tiles that are present in the dump.
                shown = game.Do("click " + Filters + "Consumables/Healing", "show");
                game.Do("drag " + Tile(shown, "Healing Draught") + " Canvas/Backpack/Item Slots");
                shown = game.Do("click " + Filters + "Consumables/Temp Stat", "show");
                game.Do("drag " + Tile(shown, "Smoke Bomb") + " Canvas/Backpack/Item Slots", "frames 1");
                shown = game.Do("click " + Filters + "Consumables/Healing", "show");
                // Iron Ration is a third kind and does not go in: the Small Pack's two stacks are
                // already used, so its tile stays at full alpha, still in the inventory.
                shown = game.Do("drag " + Tile(shown, "Iron Ration") + " Canvas/Backpack/Item Slots", "frames 1", "show");

                var equipped = QuestSelectionInformation.Instance.EquippedConsumables;
                Assert.Equal(new[] { "Healing Draught", "Smoke Bomb" }, equipped.Select(c => c.Key.Name));
                Assert.Contains("Canvas/Backpack/Item Slots/Item Slot(Clone)/Item#2 [image Smoke Bomb, alpha 1.00]", shown);
                Assert.Contains(Tile(shown, "Iron Ration") + " [image Iron Ration, alpha 1.00]", shown);

                // Unequip removes the pack along with its contents. The slot objects disappear and
                // the draughts go back to the inventory.
                shown = game.Do("click Canvas/Backpack/Unequip", "frames 1", "show");
                Assert.Null(QuestSelectionInformation.Instance.EquippedBackpack);
                Assert.Empty(QuestSelectionInformation.Instance.EquippedConsumables);
                Assert.DoesNotContain("Item Slot(Clone)", shown);
                // Counts are summed across tiles because one kind can be split over stacks. For
                // example, 3 + 1 gives back the 4 starting draughts.
                Assert.Equal(4, UnityEngine.Object.FindObjectOfType<InventoryItemManagement>().InventoryItems.Where(t => t.LootItem.Name == "Healing Draught").Sum(t => t.Count));
            }
        }

        [Fact]
        public void StacksKeepToTheirLimitAndOneStackOfAKindGoesInThePack()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                string shown = game.Do("frames 1", "click Canvas/Navigation/Item Bar/Button", "show");
                game.Do("drag " + Tile(shown, "Small Pack") + " Canvas/Backpack/Pack");
                shown = game.Do("click " + Filters + "Consumables/Healing", "show");
                // The four starting draughts show as two tiles, a stack of 3 followed by a stack
                // of 1.
                Assert.Equal(new[] { 3, 1 }, UnityEngine.Object.FindObjectOfType<InventoryItemManagement>().InventoryItems.Where(t => t.LootItem.Name == "Healing Draught").Select(t => t.Count));

                // Dragging the first tile fills slot #1 with its 3. The remaining draught tile
                // then drops to 0.50, since only one stack of a kind may go in the pack.
                shown = game.Do("drag " + Tile(shown, "Healing Draught") + " Canvas/Backpack/Item Slots", "frames 2", "show");
                Assert.Contains("Canvas/Backpack/Item Slots/Item Slot(Clone)#1 [button] \"3\"", shown);
                string rest = Tile(shown, "Healing Draught");
                Assert.Contains(rest + " [image Healing Draught, alpha 0.50]", shown);
                // Dragging the dimmed remainder in as well leaves the pack's entry at a single
                // stack of 3, not 4.
                game.Do("drag " + rest + " Canvas/Backpack/Item Slots");
                Assert.Equal(3, QuestSelectionInformation.Instance.EquippedConsumables.Single().Value);
            }
        }

        [Fact]
        public void WeaponFilterShowsOnlyWeaponsWithTheHerosOwnFirst()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                game.Do("frames 1", "click Canvas/Navigation/Hero Builder/Button");
                Select("Ysolde");
                game.Do("click " + Filters + "Equipment/Armor", "click " + Filters + "Equipment/Weapon");
                // Only visible tiles are kept, in their order under their parent. Ysolde's Short
                // Bow comes first, ahead of the Iron Sword that is not hers, and no armour remains
                // once the filter switches.
                var shown = UnityEngine.Object.FindObjectOfType<InventoryItemManagement>().InventoryItems
                    .Where(tile => tile.gameObject.activeInHierarchy).OrderBy(tile => tile.transform.GetSiblingIndex()).Select(tile => tile.LootItem.Name);
                Assert.Equal(new[] { "Short Bow", "Iron Sword" }, shown);
            }
        }

        [Fact]
        public void HoveringArmourShowsItsDieFacesAndStatChangesOnTheCard()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                string shown = game.Do("frames 1", "click Canvas/Navigation/Hero Builder/Button", "click " + Filters + "Equipment/Armor", "show");
                // A hover is the pointer entering the tile; the click command sends it first.
                shown = game.Do("click " + Tile(shown, "Chain Hauberk"), "frames 1", "show");
                Assert.Contains("Canvas/Item Card/Card/Name \"Chain Hauberk\"", shown);
                // The card shows the die face the armour brings and only the stats it changes, +3
                // armour and -1 movement. A stat it leaves alone, such as health, has no line.
                Assert.Contains("Canvas/Item Card/Card/Dice/Die Face(Clone) [image Block Bonus X2, alpha 1.00]", shown);
                Assert.Contains("Canvas/Item Card/Card/Stats/Armor \"3\"", shown);
                Assert.Contains("Canvas/Item Card/Card/Stats/Movement \"-1\"", shown);
                Assert.DoesNotContain("Canvas/Item Card/Card/Stats/Health", shown);
            }
        }
    }
}
