/*
 * Checks the guild hall's quest slip and hero selection. The tests cover what the slip shows for a
 * quest, its heroes and its backpack; how the difficulty toggles set the selection; adding and
 * removing heroes with left and right clicks; the hero limit; when Ready appears; and that Ready
 * starts the quest's first tile after an auto save. ChooseQuest sets the selected quest on
 * QuestSelectionInformation directly and opens the hero selection, so later clicks and
 * EquipBackpack act on that shared singleton, which the slip then reads back. The assertions
 * combine the "show" text, the singleton's state and, after the scene change, AdventureManager.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CharacterData.Hero;
using DataStorage;
using DataStorage.Heroes;
using Example;
using GuildHall.Communications;
using GuildHall.EquipSlots;
using GuildHall.HeroSelection;
using GuildHall.QuestSelectionData;
using LevelData;
using Loot;
using Loot.Backpack;
using Loot.Consumables;
using SolroRel.Adventures;
using SolroRel.SceneTransitions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class QuestSlipTests
    {
        const string Slip = "Canvas/Quest Slip/";
        /// <summary>
        /// Hero items share one path, so "Name#1", "Name#2" address them in list order; #1 is
        /// Brannoc and #2 Ysolde.
        /// </summary>
        const string Heroes = "Canvas/Hero Selection/Heroes/Hero Item(Clone)/";
        /// <summary>
        /// Toggle #1 is Hard and #2 is Normal, as the difficulty test shows.
        /// </summary>
        const string Difficulties = Slip + "Difficulty/Options/Difficulty Toggle(Clone)";

        /// <summary>Chooses the quest, as the quest list does, and goes to the hero selection.</summary>
        static void ChooseQuest(GameRun game, string quest)
        {
            // The registry's result is cast to LevelData, which throws if the identifier maps to
            // another type.
            QuestSelectionInformation.Instance.SelectedQuest = (LevelData.LevelData)LevelDataRegistry.Instance.GetLevelData(quest);
            game.Do("click Canvas/Navigation/Hero Selection/Button", "frames 1");
        }

        /// <summary>
        /// Hero names in selection order, read anew from the singleton each time the property is
        /// used.
        /// </summary>
        static IEnumerable<string> ChosenHeroes { get { return QuestSelectionInformation.Instance.SelectedHeroes.Select(h => h.HeroUnit.Name); } }

        static void EquipBackpack()
        {
            QuestSelectionInformation.Instance.EquippedBackpack = (BackpackItemData)LootAccess.Instance.GetLootItemFromIdentifier(Ids.SmallPack);
            // Adds three Healing Draughts; both casts throw if an identifier names another kind of
            // item.
            QuestSelectionInformation.Instance.AddConsumableItem((ConsumableItemData)LootAccess.Instance.GetLootItemFromIdentifier(Ids.HealingDraught), 3);
        }

        [Fact]
        public void SlipShowsTheQuestItsHeroesAndTheBackpack()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                ChooseQuest(game, Ids.OldMill);
                // Chooses Brannoc, whose card then appears as the slip's first hero icon.
                game.Do("click " + Heroes + "Name#1");
                EquipBackpack();
                string shown = game.Do("show");
                Assert.Contains(Slip + "Quest Information/Name \"The Old Mill\"", shown);
                Assert.Contains(Slip + "Quest Information/Summary \"Drive the kobolds from the old mill by the river.\"", shown);
                Assert.Contains(Slip + "Heroes/Hero Icon(Clone)#1 [image Brannoc Card, alpha 1.00]", shown);
                Assert.Contains(Slip + "Items/Item Icon(Clone)#1 [image Healing Draught, alpha 1.00]", shown);
                // The first item icon counts the three draughts; the second slot shows 0.
                Assert.Contains(Slip + "Items/Item Icon(Clone)/Count#1 \"3\"", shown);
                Assert.Contains(Slip + "Items/Item Icon(Clone)/Count#2 \"0\"", shown);
            }
        }

        [Fact]
        public void DifficultyToggleShowsItsSettingsAndSetsTheDifficulty()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                ChooseQuest(game, Ids.OldMill);
                // The Hard label is shown before any toggle is clicked.
                Assert.Contains(Difficulties + "/Label#1 \"Hard\"", game.Do("show"));
                string shown = game.Do("click " + Difficulties + "#1", "show");
                // A toggle's settings appear under it only after it is clicked.
                Assert.Contains(Difficulties + "/Information/Difficulty Information(Clone)/Tile Death Recovery \"25%\"", shown);
                Assert.Contains(Difficulties + "/Information/Difficulty Information(Clone)/Enemy Dice Hidden \"Enemy dice are hidden\"", shown);
                Assert.Equal("Hard", QuestSelectionInformation.Instance.SelectedDifficulty.Name);

                game.Do("click " + Difficulties + "#2");
                Assert.Equal("Normal", QuestSelectionInformation.Instance.SelectedDifficulty.Name);
                // Exactly two toggles exist, and picking Normal turns Hard off.
                Assert.Equal(new[] { false, true }, Object.FindObjectsOfType<UnityEngine.UI.Toggle>().Select(t => t.isOn));
            }
        }

        [Fact]
        public void LeftClickAddsAHeroRightClickRemovesItAndAnotherQuestClearsThem()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                ChooseQuest(game, Ids.OldMill);
                string shown = game.Do("click " + Heroes + "Name#1", "click " + Heroes + "Name#2", "show");
                // Left clicks append heroes in click order.
                Assert.Equal(new[] { "Brannoc", "Ysolde" }, ChosenHeroes);
                Assert.Contains(Heroes + "Chosen#2 \"Chosen\"", shown);
                Assert.Contains(Heroes + "No Gear#1 \"No gear\"", shown);

                // A right click on Brannoc removes him, leaving one "Chosen" line with no number.
                shown = game.Do("click right " + Heroes + "Name#1", "show");
                Assert.Equal(new[] { "Ysolde" }, ChosenHeroes);
                Assert.Contains(Heroes + "Chosen \"Chosen\"", shown);
                Assert.Contains("[image Ysolde Card", shown);
                Assert.DoesNotContain("[image Brannoc Card", shown);

                // Choosing another quest empties the heroes and removes every chosen mark and card
                // from view.
                ChooseQuest(game, Ids.SunkenCrypt);
                shown = game.Do("show");
                Assert.Empty(ChosenHeroes);
                Assert.DoesNotContain("Chosen", shown);
                Assert.DoesNotContain("Card, alpha", shown);
            }
        }

        [Fact]
        public void HeroSelectionRefusesADuplicateAndAHeroBeyondTheQuestsMaximum()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                // Corwin is added to the hero registry, and the guild hall is reloaded through the
                // loading scene so the selection lists a third hero.
                HeroList.Instance.AddHeroToRegistry(Resources.Load<HeroUnitData>("Hero Assets/Hero Data/Corwin (5b8e2c41-93d7-4f0a-b6e2-2a7c1d9e4f63)"), "Corwin");
                SceneTransition.Load(false, Scenes.GuildHall);
                game.RunUntilScene(Scenes.Loading);
                game.RunUntilScene(Scenes.GuildHall);
                ChooseQuest(game, Ids.OldMill);
                // Brannoc is clicked twice and then a third hero is clicked; the duplicate and the
                // hero beyond The Old Mill's limit of two are refused.
                game.Do("click " + Heroes + "Name#1", "click " + Heroes + "Name#1", "click " + Heroes + "Name#2", "click " + Heroes + "Name#3");
                Assert.Equal(new[] { "Brannoc", "Ysolde" }, ChosenHeroes);
                // A refusal here logs no "Can not add" error.
                Assert.DoesNotContain(game.Errors, e => e.StartsWith("Can not add"));
            }
        }

        [Fact]
        public void ReadyShowsOnlyWithAQuestEnoughHeroesAndADifficulty()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                ChooseQuest(game, Ids.SunkenCrypt);
                // Two heroes without a difficulty do not show Ready.
                Assert.DoesNotContain(Slip + "Ready", game.Do("click " + Heroes + "Name#1", "click " + Heroes + "Name#2", "show"));
                // Choosing Normal adds the Ready button.
                Assert.Contains(Slip + "Ready [button]", game.Do("click " + Difficulties + "#2", "show"));
                // Removing Ysolde leaves one hero, too few for The Sunken Crypt, and Ready goes
                // away.
                Assert.DoesNotContain(Slip + "Ready", game.Do("click right " + Heroes + "Name#2", "show"));
            }
        }

        [Fact]
        public void ReadyStartsTheQuestAtItsFirstTileAfterAnAutoSave()
        {
            using (var game = new GameRun())
            {
                var events = new List<string>();
                // Every log message is recorded so the analytics line can be found; the handler is
                // removed before the assertions.
                Application.LogCallback record = (message, trace, type) => events.Add(message);
                Application.logMessageReceived += record;
                game.EnterGuildHall();
                ChooseQuest(game, Ids.OldMill);
                EquipBackpack();
                string shown = game.Do("click " + Heroes + "Name#1", "click " + Heroes + "Name#2", "click " + Difficulties + "#2", "show");
                // Heroes who carry no gear raise a warning, but the quest still starts.
                Assert.Contains(Slip + "No Gear Warning \"Some heroes carry no gear\"", shown);

                game.Do("click " + Slip + "Ready");
                game.RunUntilScene(Scenes.Loading);
                // While loading, the screen names the quest's first tile.
                Assert.Contains("Canvas/Tile Info/Tile Name \"Mill Road\"", game.Do("show"));
                game.RunUntilScene(Scenes.Game);
                game.Do("frames 5");
                // After the game scene, five frames let the tile's own scene finish loading.
                Assert.True(SceneManager.GetSceneByName("Mill Road").isLoaded);

                // Starting the quest leaves exactly one auto save, a tile save holding the
                // adventure's data file.
                var autoSave = ProfileManagement.Instance.CurrentActiveProfile.SaveSlots.Single(s => s.IsAutoSave);
                Assert.True(autoSave.IsTileSave);
                Assert.True(File.Exists(autoSave.SaveSlotFolderPath + "/AdventureManager.dat"));
                Application.logMessageReceived -= record;
                // The analytics message carries the quest name and the chosen difficulty.
                Assert.Contains(events, e => e.StartsWith("Analytics event LevelStarted") && e.Contains("LevelName=The Old Mill") && e.Contains("Difficulty=Normal"));
                var adventure = AdventureManager.Instance;
                // The adventure holds the chosen heroes in selection order, the Small Pack, and
                // the three draughts.
                Assert.Equal(new[] { "Brannoc", "Ysolde" }, adventure.AllHeroes.Select(h => h.BaseHeroData.Name));
                Assert.Equal("Small Pack", adventure.Backpack.Name);
                Assert.Equal(3, adventure.GetAvailableConsumables().Count);
            }
        }
    }
}
