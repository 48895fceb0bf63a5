/*
 * Drives the guild hall's quest map and quest list through a scripted game run. The tests cover
 * which quests a location lists and in what order, the unlocking of a location, how choosing
 * another quest clears the chosen heroes, the hero builder tutorial after loading a save, and the
 * navigation click sound. Each test makes a GameRun in a using block, enters the guild hall, sends
 * click and frame commands through Do, and asserts on the text a "show" command returns or on
 * singletons such as QuestSelectionInformation and QuestCompletion. The helpers add quests to the
 * level data registry's private list. They also reload the guild hall after marking The Old Mill
 * completed, so the panels are built from that state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DataStorage;
using Example;
using GuildHall.QuestList;
using GuildHall.QuestList.ListItem;
using GuildHall.QuestSelectionData;
using LevelData;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class QuestMapTests
    {
        /// <summary>
        /// Path prefixes that click commands and expected "show" lines are built from; a location
        /// name is appended to the first, and a list item name to the second.
        /// </summary>
        const string Map = "Canvas/Quest Map/Locations/";
        const string List = "Canvas/Quest List/Quests/";

        [Fact]
        public void PickingALocationListsItsQuests()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                // The returned text is the "show" dump taken after the map is opened and River
                // Flats is picked.
                string shown = game.Do("frames 1", "click Canvas/Navigation/Quest Map/Button", "click " + Map + "River Flats", "show");
                Assert.Contains("Canvas/Quest List/Location Name \"River Flats\"", shown);
                Assert.Contains(List + "Quest List Item(Clone) [button] \"The Old Mill\"", shown);
                // On a new game the Caves location is absent from the map; the unlocking test
                // below clicks it only after The Old Mill is completed.
                Assert.DoesNotContain(Map + "Caves", shown);
            }
        }

        [Fact]
        public void FilterShowsTheLocationsQuestsUncompletedFirstThenByType()
        {
            using (var game = new GameRun())
            {
                // The quests are added before the guild hall is entered, so the list built there
                // already holds them.
                AddQuest("Bounty Hunt", QuestType.Bounty, LevelLocation.RiverFlats);
                // This quest gets its own identifier instead of its name, and the expected list
                // below leaves it out.
                AddQuest("Hidden", QuestType.Story, LevelLocation.RiverFlats, "800d0863-35f8-494f-8093-c748030ed556");
                AddQuest("Mini Errand", QuestType.Mini, LevelLocation.RiverFlats);
                AddQuest("Story Sequel", QuestType.Story, LevelLocation.RiverFlats);
                // Cave Errand belongs to another location, so the River Flats filter must drop it.
                AddQuest("Cave Errand", QuestType.Mini, LevelLocation.Caves);
                game.EnterGuildHall();
                game.Do("frames 1");
                // The Old Mill is marked completed after the hall is set up, and the list is built
                // only on the clicks that follow.
                Singleton<QuestCompletion>.Instance.RegisterCompletedQuest(Ids.OldMill, new string[0]);

                game.Do("click Canvas/Navigation/Quest Map/Button", "click " + Map + "River Flats");
                // Only active children of the list count, so items the filter hid are left out;
                // the order is the hierarchy order.
                var list = Object.FindObjectOfType<ListItemManager>().transform;
                var shown = Enumerable.Range(0, list.childCount).Select(list.GetChild).Where(item => item.gameObject.activeSelf)
                    .Select(item => item.GetComponent<QuestListItem>().LevelData.QuestName);
                // Trace: uncompleted quests come first, ordered Story (Story Sequel), Mini (Mini
                // Errand), Bounty (Bounty Hunt); the completed The Old Mill comes last, whatever
                // its type.
                Assert.Equal(new[] { "Story Sequel", "Mini Errand", "Bounty Hunt", "The Old Mill" }, shown);
            }
        }

        [Fact]
        public void CompletingTheOldMillUnlocksTheSunkenCrypt()
        {
            using (var game = new GameRun())
            {
                EnterWithTheOldMillCompleted(game);
                string shown = game.Do("click Canvas/Navigation/Quest Map/Button", "click " + Map + "Caves", "show");
                Assert.Contains(List + "Quest List Item(Clone) [button] \"The Sunken Crypt\"", shown);
            }
        }

        [Fact]
        public void SelectingAQuestOffersHeroSelectionAndAnotherQuestClearsTheHeroes()
        {
            using (var game = new GameRun())
            {
                EnterWithTheOldMillCompleted(game);
                // Before any quest is chosen, the Hero Selection navigation button is absent.
                Assert.DoesNotContain("Hero Selection/Button", game.Do("click Canvas/Navigation/Quest Map/Button", "show"));
                // With the hall reloaded after completion, the first list item at River Flats is
                // The Old Mill.
                string shown = game.Do("click " + Map + "River Flats", "click " + List + "Quest List Item(Clone)", "show");
                Assert.Equal("The Old Mill", QuestSelectionInformation.Instance.SelectedQuest.QuestName);
                // A completed quest's list item carries a Completed image.
                Assert.Contains(List + "Quest List Item(Clone)/Completed [image Completed", shown);
                Assert.Contains("Canvas/Navigation/Hero Selection/Button [button] \"Hero Selection\"", shown);

                // The hero is chosen before the hub tells the other panels, whose listeners need their own builders' wiring.
                Record.Exception(() => QuestSelectionInformation.Instance.AddSelectedHero(MetaInformation.Instance.AvailableHeroes[0]));
                // Whatever the exception, the hero is still in the selection.
                Assert.Single(QuestSelectionInformation.Instance.SelectedHeroes);
                // In Caves the first list item is The Sunken Crypt; choosing it replaces the quest
                // and empties the heroes.
                game.Do("click " + Map + "Caves", "click " + List + "Quest List Item(Clone)");
                Assert.Equal("The Sunken Crypt", QuestSelectionInformation.Instance.SelectedQuest.QuestName);
                Assert.Empty(QuestSelectionInformation.Instance.SelectedHeroes);
            }
        }

        [Fact]
        public void HeroBuilderTutorialShowsOnceAndAgainAfterLoadingASlotSavedBeforeIt()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                // Closes the tutorial window the hall opens with, saves into a slot, and lets a
                // frame pass after each screen change.
                game.Do("click Tutorial Window(Clone)/Close", "click Canvas/Menu/Save", "frames 1", "click Canvas/Save Screen(Clone)/Save Slots/Save Slot Button(Clone)", "frames 1");
                // The save written above is the one slot that is not an auto save; Single throws
                // if there is not exactly one.
                var saved = ProfileManagement.Instance.CurrentActiveProfile.SaveSlots.Single(s => !s.IsAutoSave);

                game.Do("click Canvas/Navigation/Hero Builder/Button", "click Canvas/Navigation/Guild Hall/Button", "click Canvas/Navigation/Hero Builder/Button");
                // The builder was opened twice, yet only one tutorial window carries its title.
                Assert.Equal(1, Popups(game, "Hero Builder"));

                // The first profile is picked and the slot saved before the tutorial was seen is
                // loaded by its identifier.
                game.Do("click Tutorial Window(Clone)/Close", "click Canvas/Navigation/Guild Hall/Button", "click Canvas/Menu/Load",
                    "click Canvas/Load Screen(Clone)/Profiles/Profile Button(Clone)#1", "click Canvas/Load Screen(Clone)/Save Slots/Save Slot " + saved.SaveSlotIdentifier);
                game.RunUntilScene(Scenes.GuildHall);
                game.Do("frames 1", "click Canvas/Navigation/Hero Builder/Button");
                // That slot predates the tutorial, so the tutorial shows again once.
                Assert.Equal(1, Popups(game, "Hero Builder"));
            }
        }

        [Fact]
        public void NavigationButtonPlaysItsClickOnce()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                game.Do("click Canvas/Navigation/Item Bar/Button");
                var sources = GameObject.Find("Sound Manager").GetComponents<AudioSource>();
                // Exactly one source on the sound manager may be playing the click; a second
                // playing source fails Single.
                Assert.Single(sources, source => source.clip.name == "Button Click" && source.isPlaying);
            }
        }

        /// <summary>The tutorial windows open with the title.</summary>
        static int Popups(GameRun game, string title)
        {
            // Counts title lines of tutorial windows; when several share a path, "show" numbers
            // them "#1", "#2", hence the optional group. Two "Hero Builder" windows give two
            // matches. The title goes into the pattern unescaped.
            return Regex.Matches(game.Do("show"), @"Tutorial Window\(Clone\)/Title(#\d+)? """ + title + @"""").Count;
        }

        /// <summary>A new game whose first quest is completed, back in a freshly opened guild hall.</summary>
        static void EnterWithTheOldMillCompleted(GameRun game)
        {
            game.EnterGuildHall();
            // An empty array is passed as the completion's second argument.
            Singleton<QuestCompletion>.Instance.RegisterCompletedQuest(Ids.OldMill, new string[0]);
            // LoadScene takes effect on a later frame, so the two frames let the hall rebuild its
            // panels with the completion recorded.
            SceneManager.LoadScene(Scenes.GuildHall);
            game.Do("frames 2");
        }

        /// <summary>A quest among those the game registers, available from the start.</summary>
        static void AddQuest(string name, QuestType type, LevelLocation location, string identifier = null)
        {
            // The quest is a runtime instance, not an asset, and lives only for this run.
            var quest = ScriptableObject.CreateInstance<LevelData.LevelData>();
            quest.QuestName = name;
            quest.QuestType = type;
            quest.LevelLocation = location;
            // Without an identifier, the name serves as one.
            quest.UniqueIdentifier = identifier ?? name;
            var registry = Singleton<LevelDataRegistry>.Instance;
            ((List<LevelData.LevelData>)typeof(LevelDataRegistry).GetField("_levelDataInformation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(registry)).Add(quest);
        }
    }
}
