/*
 * Checks how a quest is entered and resumed across scenes. Tests start a GameRun, reach the guild
 * hall or the demo level through its helpers, and assert on the AdventureManager singleton, the
 * loaded scenes and the glossary UI. The save test builds an AdventureManager by hand and leaves
 * to the main menu, which clears the singleton. It then reloads through the load screen, so the
 * values it checks come back through the load path.
 */
using System.Collections.Generic;
using System.Linq;
using DataStorage;
using DifficultySetting;
using Example;
using Glossary;
using LevelData;
using Meta.MetaInformation;
using SolroRel.Adventures;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class AdventureTests
    {

        /// <summary>
        /// Looks a scene up by name; isLoaded is false for a scene that is not currently loaded.
        /// </summary>
        static bool Loaded(string scene) { return SceneManager.GetSceneByName(scene).isLoaded; }

        [Fact]
        public void TileSaveReturnsToItsQuestAtTheSavedTile()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                var adventure = new GameObject("Adventure Manager").AddComponent<AdventureManager>();
                // Starts Old Mill on Hard with every available hero; the registry's result is cast
                // to the concrete LevelData.
                adventure.BeginNewAdventure((LevelData.LevelData)LevelDataRegistry.Instance.GetLevelData(Ids.OldMill),
                    MetaInformation.Instance.AvailableHeroes.Select(h => h.HeroSendInformation).ToList(),
                    DifficultySettingsRegistry.Instance.Difficulties.First(d => d.Name == "Hard"));
                // Moving on to the next encounter puts the auto save on the second tile, which the
                // reload below expects as Mill Cellar at completion index 1.
                adventure.ContinueToNextEncounter();
                game.RunUntilScene(Scenes.Game);
                adventure.ExitToMainMenu();
                game.RunUntilScene(Scenes.MainMenu);
                Assert.True(AdventureManager.InstanceIsNull);

                // Opens the load screen, picks the profile button marked #1, then its auto save
                // slot.
                game.Do("click Canvas/Load", "click Canvas/Load Screen(Clone)/Profiles/Profile Button(Clone)#1", "click Canvas/Load Screen(Clone)/Save Slots/Auto Save");
                game.RunUntilScene(Scenes.Game);
                game.Do("frames 5");
                Assert.True(Loaded("Mill Cellar"));
                // The completion index, the Hard setting and both heroes are restored from the
                // save.
                Assert.Equal(1, AdventureManager.Instance.CompletionIndex);
                Assert.Equal("Hard", AdventureManager.Instance.DifficultySetting.Name);
                Assert.Equal(2, AdventureManager.Instance.AllHeroes.Count);
            }
        }

        [Fact]
        public void DemoLevelStartsItsQuestWithTheDemoHeroes()
        {
            using (var game = new GameRun())
            {
                game.EnterDemoLevel();
                game.Do("frames 5");
                Assert.True(Loaded("Mill Road"));
                var heroes = AdventureManager.Instance.AllHeroes;
                // The demo level supplies its own two heroes in this order, with the first one
                // armed with an Iron Sword, at completion index 0.
                Assert.Equal(new[] { "Brannoc", "Ysolde" }, heroes.Select(h => h.BaseHeroData.Name));
                Assert.Equal("Iron Sword", heroes[0].WeaponItemData.Name);
                Assert.Equal(0, AdventureManager.Instance.CompletionIndex);
            }
        }

        [Fact]
        public void LoreEntryStaysHiddenUntilItsQuestIsCompleted()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                // The lore entry is absent before the quest is completed.
                Assert.DoesNotContain("The Miller's Tale", game.Do("click Canvas/Menu/Glossary", "frames 1", "click Glossary(Clone)/Lore", "show"));
                // Records Old Mill as completed, passing an empty array as the second argument.
                QuestCompletion.Instance.RegisterCompletedQuest(Ids.OldMill, new string[0]);
                // The Lore tab is opened again by switching from Tips; the entry then appears as a
                // button marked not interactable.
                Assert.Contains("Glossary(Clone)/Entries/Glossary Item(Clone) [button, not interactable] \"The Miller's Tale\"",
                    game.Do("click Glossary(Clone)/Tips", "click Glossary(Clone)/Lore", "show"));
            }
        }
    }
}
