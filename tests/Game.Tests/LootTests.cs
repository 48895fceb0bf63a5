/*
 * Drives a GameRun frame by frame to test loot drops, backpack consumables and unit cards on The
 * Old Mill. HeroTurn starts the adventure from the guild hall and retries seeds until a hero holds
 * the first turn; each test then owns that run and disposes it through using. Adjust sends health
 * changes through the combat queue instead of setting them directly. Tests check results in two
 * ways: through singletons such as AdventureManager and PlayerInventory, and through the text that
 * game.Do returns for "show", which lists UI paths with their text and images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataStorage.Inventory;
using DifficultySetting;
using Example;
using LevelData;
using Loot;
using Loot.Consumables;
using Meta.MetaInformation;
using SolroRel;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Adventures;
using SolroRel.Combat;
using SolroRel.GameStates;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>Loot drops, consumables in combat and the unit cards, on The Old Mill started from the guild hall.</summary>
    public class LootTests
    {
        const string HuntingKnife = Ids.HuntingKnife;
        /// <summary>
        /// Not kept in Ids; the ration is one of the two items the Old Mill pack can still drop.
        /// </summary>
        const string IronRation = "7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a11";
        /// <summary>
        /// Prefix of a hero card's path in the "show" output; the hero's name and a child element
        /// follow it.
        /// </summary>
        const string HeroCard = "Canvas/Unit Cards/Hero Cards/Hero Card - ";

        /// <summary>
        /// The Old Mill as the quest slip's Ready starts it, with a backpack of three healing draughts, at round 1 once a
        /// hero is active (the first seed that gives the heroes the first turn).
        /// </summary>
        static GameRun HeroTurn()
        {
            // Tries seeds 1 to 30, each on a fresh GameRun, so nothing from a failed attempt
            // carries over.
            for (int seed = 1; seed <= 30; seed++)
            {
                var game = new GameRun();
                game.EnterGuildHall();
                // Seeded after the guild hall is entered and before the adventure begins, so the
                // draws that follow come from this seed.
                UnityEngine.Random.InitState(seed);
                var draught = (ConsumableItemData)LootAccess.Instance.GetLootItemFromIdentifier(Ids.HealingDraught);
                // Passes the level, every available hero, the Normal difficulty, the small pack as
                // backpack and three healing draughts. First throws if no difficulty is named
                // Normal.
                new GameObject("Adventure Manager").AddComponent<AdventureManager>().BeginNewAdventure(
                    (LevelData.LevelData)LevelDataRegistry.Instance.GetLevelData(Ids.OldMill),
                    MetaInformation.Instance.AvailableHeroes.Select(h => h.HeroSendInformation).ToList(),
                    DifficultySettingsRegistry.Instance.Difficulties.First(d => d.Name == "Normal"),
                    (Loot.Backpack.BackpackItemData)LootAccess.Instance.GetLootItemFromIdentifier(Ids.SmallPack),
                    new List<KeyValuePair<ConsumableItemData, int>> { new KeyValuePair<ConsumableItemData, int>(draught, 3) });
                SolroRel.SceneTransitions.SceneTransition.LoadGameScene(AdventureManager.Instance.CurrentTileData.SceneName);
                game.RunUntilScene(Scenes.Game);
                // Ready closes the hero formation, the 240 frames let the dice panel appear, and
                // Auto Assign spends the dice so the turn can start.
                game.Do("frames 5", "click Canvas/Hero Formation/Ready", "frames 240", "click Canvas/Dice Assignment/Dice Assignment Panel(Clone)/Auto Assign");
                // Steps at most 200 frames, stopping as soon as the primary action phase has an
                // active unit. If the limit runs out, the check below fails and the next seed is
                // tried.
                for (int i = 0; i < 200 && (GameController.CurrentGameStateID != GameStateID.PrimaryActionPhase || Active == null); i++) Engine.Step();
                // A run is returned only on a human turn, and the caller then disposes it. Any
                // other run is disposed here.
                if (Active != null && TurnOrder.IsHumanTurn) return game;
                game.Dispose();
            }
            throw new InvalidOperationException("no seed gives the heroes the first turn");
        }

        /// <summary>
        /// First throws if no unit has the name and returns the earliest match if several do.
        /// </summary>
        static IUnitScript Unit(string name) { return UnitController.GetUnits().First(unit => unit.Name == name); }

        /// <summary>A change of health through the combat queue, as a status effect's tick makes it; runs frames until it is done.</summary>
        static void Adjust(IUnitScript target, int health)
        {
            // A negative amount damages: -10 is meant to kill the Kobold Chief and -3 wounds a
            // hero. The active unit stands as the source.
            CombatController.AddDirectAction(Active, target, new DirectActionData("Test", health));
            CombatController.RunCombatQueue(null);
            // The i == 0 term always steps one frame, so the queue can start before InProgress is
            // read. The loop is capped at 600 frames.
            for (int i = 0; i < 600 && (i == 0 || CombatController.InProgress); i++) Engine.Step();
        }

        [Fact]
        public void AKillDropsLootThatReachesTheGuildHallInventory()
        {
            using (var game = HeroTurn())
            {
                Adjust(Unit("Kobold Chief"), -10);
                var dropped = AdventureManager.Instance.GetDroppedLoot().ToList();
                Assert.NotEmpty(dropped);
                // The drop popup lists the first dropped item with a Common frame once 240 frames
                // have passed.
                Assert.Contains("Canvas/Loot Drop/Items/Loot Drop Item - " + dropped[0].Name + " [image Frame Common", game.Do("frames 240", "show"));

                // The quest's end, as its popup's buttons call the adventure: the second tile, then back to the guild hall.
                var adventure = AdventureManager.Instance;
                // Two tile completions, the second after moving to the next encounter, end the
                // quest before returning to the guild hall.
                adventure.TileCompleted();
                adventure.ContinueToNextEncounter();
                game.RunUntilScene(Scenes.Game);
                adventure.TileCompleted();
                adventure.ContinueToGuildhall();
                game.RunUntilScene(Scenes.GuildHall);
                // Distinct skips items that dropped more than once. Each remaining item must have
                // reached the inventory.
                foreach (var loot in dropped.Distinct())
                    Assert.Contains(PlayerInventory.Instance.InventoryItems, item => item.ItemIdentifier == loot.UniqueIdentifier);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void ALootDropExcludesGearAlreadyOwned()
        {
            using (var game = HeroTurn())
            {
                var pack = AdventureManager.Instance.CurrentTileData.ItemPack;
                var owned = pack.CommonLoot.Concat(pack.RareLoot).Where(item => PlayerInventory.Instance.InventoryItems.Any(i => i.ItemIdentifier == item.UniqueIdentifier)).ToList();
                Assert.NotEmpty(owned); // the pack holds gear the starting inventory has
                // A hundred boss drops yield only the ration and the knife, so gear in the
                // starting inventory is never drawn. The ordinal sort fixes the order for the
                // comparison.
                var drops = Enumerable.Range(0, 100).Select(i => new LootDrop().GetLootItem(pack, AdventureManager.Instance.DifficultySetting, UnitRank.Boss).UniqueIdentifier).ToList();
                Assert.Equal(new[] { IronRation, HuntingKnife }, drops.Distinct().OrderBy(id => id, StringComparer.Ordinal));

                // A dropped piece of gear is the party's from then on; a consumable can drop again.
                AdventureManager.Instance.AddLootItem(LootAccess.Instance.GetLootItemFromIdentifier(HuntingKnife));
                // Once the knife is owned, fifty more drops are all rations.
                drops = Enumerable.Range(0, 50).Select(i => new LootDrop().GetLootItem(pack, AdventureManager.Instance.DifficultySetting, UnitRank.Boss).UniqueIdentifier).ToList();
                Assert.All(drops, id => Assert.Equal(IronRation, id));
                // Four items remain in the pack, so ownership filters the draws without removing
                // pack entries.
                Assert.Equal(4, pack.CommonLoot.Count); // the pack itself keeps its items
            }
        }

        [Fact]
        public void AnItemPackGivesAnItemOfAnyRarityWhenNoRarityIsNamed()
        {
            using (new GameRun())
            {
                // Only the armor type is given, so either armor in the pack, common or rare, is
                // acceptable.
                var armor = LootAccess.Instance.GetRandomItem(Ids.OldMillPack, itemTypes: ItemType.Armor);
                Assert.Contains(armor.UniqueIdentifier, new[] { Ids.LeatherJerkin, Ids.ChainHauberk });
            }
        }

        [Fact]
        public void AHealingDraughtFromTheBackpackHealsAHeroInPlaceOfTheAction()
        {
            using (var game = HeroTurn())
            {
                var hero = Active;
                // If the hero starts at full health, -3 and then the draught leave MaxHealth - 1,
                // a heal of 2.
                Adjust(hero, -3);
                string shown = game.Do("click Canvas/Backpack/Open", "frames 30", "show");
                // The menu shows each draught as its own numbered "Healing Draught#" entry, three
                // for the three packed.
                Assert.Equal(3, shown.Split('\n').Count(line => line.StartsWith("Canvas/Menus/Consumables Menu/Backpack/Items/Healing Draught#")));

                var square = string.Format("Board/Square Normal ({0}, {1})", hero.GridPoint.x, hero.GridPoint.y);
                // Picks the first draught, moves the mouse off the menu, then clicks the hero's
                // own board square as the target.
                game.Do("click Canvas/Menus/Consumables Menu/Backpack/Items/Healing Draught#1", "mouse 0 0", "frames 1", "click " + square, "frames 120");
                Assert.Equal(hero.MaxHealth - 1, hero.CurrentHealth);
                Assert.Equal(new[] { "Healing Draught" }, AdventureManager.Instance.GetUsedConsumables().Select(c => c.Name));
                Assert.True(hero.PerformedActionThisTurn);
                shown = game.Do("show");
                Assert.DoesNotContain("Consumables Menu", shown);
                Assert.Contains(HeroCard + hero.Name + "/Health \"" + hero.CurrentHealth + "\"", shown);

                // Its action spent, the hero cannot drink another.
                Assert.Equal(2, game.Do("click Canvas/Backpack/Open", "frames 30", "click Canvas/Menus/Consumables Menu/Backpack/Items/Healing Draught#1", "show")
                    .Split('\n').Count(line => line.StartsWith("Canvas/Menus/Consumables Menu/Backpack/Items/Healing Draught#")));
                Assert.False(SolroRel.ConsumableActions.ConsumableActionController.Active);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void UnitCardsShowNameHealthArmorAndStatusEffectsWithTheirTooltips()
        {
            using (var game = HeroTurn())
            {
                var brannoc = Unit("Brannoc");
                // Poison is applied with no source; its first value also appears in the tooltip's
                // title "Poison1".
                brannoc.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Poison, 1, 2));
                string shown = game.Do("frames 5", "show");
                Assert.Contains(HeroCard + "Brannoc/Name \"Brannoc\"", shown);
                Assert.Contains(HeroCard + "Brannoc/Health \"" + brannoc.CurrentHealth + "\"", shown);
                Assert.Contains(HeroCard + "Brannoc/Armor \"" + brannoc.CurrentArmor + "\"", shown);
                Assert.Contains(HeroCard + "Brannoc/Status Effects/Status Effect(Clone) [image poison", shown);

                // Clicking the status icon on the card opens that effect's tooltip under
                // Canvas/Tooltips.
                shown = game.Do("click " + HeroCard + "Brannoc/Status Effects/Status Effect(Clone)", "frames 20", "show");
                Assert.Contains("Canvas/Tooltips/Tooltip - Poison1/Title \"Poison1\"", shown);
                Assert.Empty(game.Errors);
            }
        }
    }
}
