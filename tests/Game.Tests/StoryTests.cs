/*
 * Plays The Ferry Crossing from the guild hall with scripted clicks, drags and typed text, then
 * checks game states, story slides, the party split and the reward hero. FerryCrossing starts each
 * run at the story shown before the first tile. MeetTheStranger, SplitTheParty, CrossToTheFarBank
 * and WinTheFarBank must run in that order, each leaving the game where the next one expects it,
 * and tests stop partway along this chain to make their assertions. State is read from
 * GameController, StoryController, AdventureManager, UnitController and HeroList, as well as from
 * the "show" text.
 */
using System.Linq;
using DataStorage.Heroes;
using Example;
using SolroRel;
using SolroRel.Adventures;
using SolroRel.GameStates;
using SolroRel.Story;
using SolroRel.Units;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The Ferry Crossing's story: the slides before and after the landing, the story in the middle of the far bank's
    /// encounter, the party split, naming the stranger and the reward that brings him.
    /// </summary>
    public class StoryTests
    {
        /// <summary>
        /// The stranger's identifier, matched against both the adventure's hero data and the
        /// guild's hero list.
        /// </summary>
        const string Corwin = "5b8e2c41-93d7-4f0a-b6e2-2a7c1d9e4f63";
        const string Before = "Canvas/Story/Ferry Landing Story(Clone)/";
        const string Split = Before + "Split/Party Split/";
        /// <summary>
        /// Buttons of the encounter end menu, such as Continue and Guild Hall.
        /// </summary>
        const string Popup = "Canvas/Menus/Encounter End/Buttons/";

        /// <summary>From the guild hall, The Ferry Crossing with Brannoc and Ysolde, to the story before its first tile.</summary>
        static GameRun FerryCrossing()
        {
            // The run is returned undisposed; each test wraps it in a using block.
            var game = new GameRun();
            game.EnterGuildHall();
            // At East Bank the first list item is The Ferry Crossing; heroes #1 and #2 are Brannoc
            // and Ysolde, and toggle #2 is Normal.
            game.Do("frames 1", "click Canvas/Navigation/Quest Map/Button", "click Canvas/Quest Map/Locations/East Bank",
                "click Canvas/Quest List/Quests/Quest List Item(Clone)", "frames 1", "click Canvas/Navigation/Hero Selection/Button",
                "click Canvas/Hero Selection/Heroes/Hero Item(Clone)/Name#1", "click Canvas/Hero Selection/Heroes/Hero Item(Clone)/Name#2",
                "click Canvas/Quest Slip/Difficulty/Options/Difficulty Toggle(Clone)#2", "click Canvas/Quest Slip/Ready");
            game.RunUntilScene(Scenes.Game);
            game.Do("frames 100");
            return game;
        }

        /// <summary>The landing's story up to the split: on to the stranger, take him along and name him.</summary>
        static void MeetTheStranger(GameRun game, string name)
        {
            // Next moves on one slide, and Skip stops at the stranger slide, which cannot be
            // skipped. The stranger is then taken along, typed a name, and confirmed.
            game.Do("click " + Before + "Navigation/Next", "frames 100", "click " + Before + "Navigation/Skip", "frames 60",
                "click " + Before + "Stranger/Reward/Take Him Along", "frames 100",
                "type " + Before + "Naming/Name Entry/Input " + name, "click " + Before + "Naming/Name Entry/Confirm", "frames 100");
        }

        /// <summary>Drags an available hero into a party's slot.</summary>
        static string Assign(GameRun game, int hero, string slot)
        {
            // Available heroes are numbered in list order, with the stranger third; the slot path
            // is relative to the split panel. Returns the "show" text after the drag.
            return game.Do("frames 30", "drag " + Split + "Heroes/Available Hero(Clone)#" + hero + " " + Split + slot, "show");
        }

        /// <summary>Brannoc keeps the landing, Ysolde and the stranger take the ferry; the encounter then begins.</summary>
        static void SplitTheParty(GameRun game)
        {
            // Brannoc alone holds the landing and becomes GroupB; the two ferry slots make up
            // GroupA.
            Assign(game, 1, "Landing/Assigned Hero Slot(Clone)");
            Assign(game, 2, "Ferry/Assigned Hero Slot(Clone)#1");
            Assign(game, 3, "Ferry/Assigned Hero Slot(Clone)#2");
            // Confirm only takes effect once all three heroes are assigned.
            game.Do("click " + Split + "Confirm", "frames 100");
        }

        /// <summary>The active hero (the one named, on the second tile's tokens) uses the object on the square.</summary>
        static string Interact(GameRun game, string hero, string square)
        {
            // Opens the named hero's action wheel with a right click, picks the wheel item,
            // targets the square by its coordinates and confirms. 200 frames let the action and
            // any story it starts play out.
            return game.Do("mouse 0 0", "frames 1", "click right " + hero, "frames 30", "click Canvas/Menus/Action Wheel/Items/互动", "frames 30",
                "click Board/Square Normal " + square, "click Canvas/Menus/Action Confirmation/Confirm", "frames 200", "show");
        }

        /// <summary>The landing, once the party is split: Brannoc rings the bell, the story after it is skipped, and Continue leads to the far bank's first hero's turn.</summary>
        static void CrossToTheFarBank(GameRun game)
        {
            // Readies the formation and auto-assigns the dice, so Brannoc can act at (0, 0).
            game.Do("click Canvas/Hero Formation/Ready", "frames 240", "click Canvas/Dice Assignment/Dice Assignment Panel(Clone)/Auto Assign", "frames 120");
            Interact(game, "Brannoc", "(0, 0)");
            // Continue loads the game scene again for the far bank tile, whose formation and dice
            // are handled the same way.
            game.Do("click Canvas/Story/Ferry Landing After(Clone)/Navigation/Skip", "frames 100", "click " + Popup + "Continue");
            game.RunUntilScene(Scenes.Game);
            game.Do("frames 100", "click Canvas/Hero Formation/Ready", "frames 240", "click Canvas/Dice Assignment/Dice Assignment Panel(Clone)/Auto Assign", "frames 120");
        }

        /// <summary>The far bank: Ysolde moors the ferry, its story is read, she ends her turn and the stranger rings the bell; the quest is won.</summary>
        static void WinTheFarBank(GameRun game, string name)
        {
            Interact(game, "Ysolde", "(0, 1)");
            // After Ysolde's story, she ends her turn through the wheel and confirmation, so the
            // named stranger can ring the bell at (0, 2).
            game.Do("click Canvas/Story/Far Bank Moored(Clone)/Navigation/Next", "frames 200", "mouse 0 0", "frames 1", "click right Ysolde", "frames 30",
                "click Canvas/Menus/Action Wheel/Items/结束回合", "frames 30", "click Canvas/Menus/Action Confirmation/Confirm", "frames 200");
            Interact(game, name, "(0, 2)");
        }

        /// <summary>
        /// Single throws unless exactly one hero of the adventure has that identifier.
        /// </summary>
        static GameHeroData Hero(string identifier) { return AdventureManager.Instance.AllHeroes.Single(hero => hero.BaseHeroData.Identifier == identifier); }

        [Fact]
        public void TheStoryBeforeTheLandingHoldsTheEncounterAndSkippingTheOneAfterEndsIt()
        {
            using (var game = FerryCrossing())
            {
                Assert.Contains(Before + "Arrival/Dialog/Text \"Kobolds cut my ferry loose, Brannoc, and my boy is on the far bank.\"", game.Do("show"));
                // While the story runs before the tile, no game state is active.
                Assert.Equal(GameStateID.None, GameController.CurrentGameStateID);

                MeetTheStranger(game, "Wulf");
                SplitTheParty(game);
                // After the split the encounter starts at hero formation.
                Assert.Equal(GameStateID.HeroFormationSetup, GameController.CurrentGameStateID);

                game.Do("click Canvas/Hero Formation/Ready", "frames 240", "click Canvas/Dice Assignment/Dice Assignment Panel(Clone)/Auto Assign", "frames 120");
                string shown = Interact(game, "Brannoc", "(0, 0)");
                Assert.Contains("Canvas/Story/Ferry Landing After(Clone)/Push Off/Dialog/Text \"The bell! Wulf, the ferry is yours; the landing will hold.\"", shown);
                // While the landing's closing story shows, the encounter end menu offers no
                // Continue.
                Assert.DoesNotContain(Popup + "Continue", shown);

                shown = game.Do("click Canvas/Story/Ferry Landing After(Clone)/Navigation/Skip", "frames 100", "show");
                // Skipping that story ends the encounter and brings up Continue.
                Assert.Equal(GameStateID.EncounterEnd, GameController.CurrentGameStateID);
                Assert.Contains(Popup + "Continue [button]", shown);
                Assert.DoesNotContain("Ferry Landing After(Clone)", shown);
            }
        }

        [Fact]
        public void SkipStopsAtTheNextSlideThatCannotBeSkipped()
        {
            using (var game = FerryCrossing())
            {
                // Skip jumps ahead and stops at the stranger slide, which has no Skip button.
                string shown = game.Do("click " + Before + "Navigation/Skip", "frames 60", "show");
                Assert.Contains(Before + "Stranger/Reward/Take Him Along [button]", shown);
                Assert.DoesNotContain(Before + "Navigation/Skip", shown);

                shown = game.Do("click " + Before + "Stranger/Reward/Take Him Along", "frames 100", "show");
                // The naming slide starts with the hero's own name.
                Assert.Contains(Before + "Naming/Name Entry/Name \"Corwin\"", shown);
                // The encounter has still not begun.
                Assert.Equal(GameStateID.None, GameController.CurrentGameStateID);
            }
        }

        [Fact]
        public void MooringTheFerryTellsAStoryInTheMiddleOfTheEncounter()
        {
            using (var game = FerryCrossing())
            {
                MeetTheStranger(game, "Wulf");
                SplitTheParty(game);
                CrossToTheFarBank(game);
                string shown = Interact(game, "Ysolde", "(0, 1)");
                Assert.Contains("Canvas/Story/Far Bank Moored(Clone)/Moored/Dialog/Text \"The ferry is tied. Ring the bell, and the landing will know we crossed.\"", shown);
                // The story plays at once, with none left queued.
                Assert.False(StoryController.Instance.HasQueuedStoryModule);

                shown = game.Do("click Canvas/Story/Far Bank Moored(Clone)/Navigation/Next", "frames 200", "show");
                Assert.DoesNotContain("Far Bank Moored(Clone)", shown);
                // Once the story closes, Ysolde is active again on her square, and the encounter
                // returns to its primary action phase.
                Assert.Contains("Ysolde [unit, Heroes, health 4/4, on (1, 1), active]", shown);
                Assert.Equal(GameStateID.PrimaryActionPhase, GameController.CurrentGameStateID);
            }
        }

        [Fact]
        public void TheSplitConfirmsOnlyOnceEveryHeroIsAssignedAndLaterTilesTakeTheirParty()
        {
            using (var game = FerryCrossing())
            {
                MeetTheStranger(game, "Wulf");
                string shown = Assign(game, 1, "Landing/Assigned Hero Slot(Clone)");
                // With one of three heroes placed, Confirm is disabled and shows the count;
                // clicking it changes nothing.
                Assert.Contains(Split + "Confirm [button, not interactable] \"Assigned (1/3)\"", shown);
                shown = game.Do("click " + Split + "Confirm", "frames 100", "show");
                Assert.Contains(Split + "Confirm [button, not interactable] \"Assigned (1/3)\"", shown);

                Assign(game, 2, "Ferry/Assigned Hero Slot(Clone)#1");
                shown = Assign(game, 3, "Ferry/Assigned Hero Slot(Clone)#2");
                Assert.Contains(Split + "Confirm [button] \"Confirm\"", shown);
                // Party ids follow the adventure's hero order: Brannoc, who keeps the landing, in
                // GroupB and the two ferry heroes in GroupA.
                Assert.Equal(new[] { PartyID.GroupB, PartyID.GroupA, PartyID.GroupA }, AdventureManager.Instance.AllHeroes.Select(hero => hero.PartyID));

                game.Do("click " + Split + "Confirm", "frames 100");
                // All three heroes are on the landing tile.
                Assert.Equal(3, UnitController.GetUnitsOfAllegiance(Allegiance.Heroes).Count());
                Assert.Equal(GameStateID.HeroFormationSetup, GameController.CurrentGameStateID);

                CrossToTheFarBank(game);
                // On the far bank only the ferry party appears; sorting makes the check
                // independent of unit order.
                Assert.Equal(new[] { "Wulf", "Ysolde" }, UnitController.GetUnitsOfAllegiance(Allegiance.Heroes).Select(unit => unit.Name).OrderBy(name => name));
            }
        }

        [Fact]
        public void TheStrangerIsNamedOnTheNamingSlide()
        {
            using (var game = FerryCrossing())
            {
                const string Naming = Before + "Naming/Name Entry/";
                game.Do("click " + Before + "Navigation/Skip", "frames 60", "click " + Before + "Stranger/Reward/Take Him Along", "frames 100");
                Assert.Contains(Naming + "Name \"Corwin\"", game.Do("show"));
                // The typed text has surrounding spaces, but the shown name is "Wulf" without
                // them.
                Assert.Contains(Naming + "Name \"Wulf\"", game.Do("type " + Naming + "Input  Wulf ", "show"));
                // Before confirming, the hero's name is unchanged.
                Assert.Equal("Corwin", Hero(Corwin).Name);

                string shown = game.Do("click " + Naming + "Confirm", "frames 100", "show");
                // Confirming stores the typed text as the player-given name, and the split panel
                // shows it.
                Assert.Equal("Wulf", Hero(Corwin).PlayerGivenName);
                Assert.Contains(Split + "Heroes/Available Hero(Clone)/Name#3 \"Wulf\"", shown);
            }
        }

        [Fact]
        public void TheRewardsHeroJoinsTheQuestAtOnceButTheGuildOnlyWhenTheQuestIsWonKeepingHisName()
        {
            using (var game = FerryCrossing())
            {
                MeetTheStranger(game, "Wulf");
                // The stranger is usable at once, his reward drops a single Healing Draught, and
                // the guild list does not yet hold him.
                Assert.False(Hero(Corwin).Locked);
                Assert.Single(AdventureManager.Instance.GetDroppedLoot(), item => item.UniqueIdentifier == Ids.HealingDraught);
                Assert.DoesNotContain(HeroList.Instance.Heroes, hero => hero.UniqueIdentifier == Corwin);

                SplitTheParty(game);
                CrossToTheFarBank(game);
                Assert.DoesNotContain(HeroList.Instance.Heroes, hero => hero.UniqueIdentifier == Corwin);

                WinTheFarBank(game, "Wulf");
                game.Do("click " + Popup + "Guild Hall");
                game.RunUntilScene(Scenes.GuildHall);
                // Only after the quest is won and the hall is reached does he join the guild,
                // unlocked and under the given name.
                var corwin = HeroList.Instance.Heroes.Single(hero => hero.UniqueIdentifier == Corwin);
                Assert.False(corwin.IsLocked);
                Assert.Equal("Wulf", corwin.Name);
                // At River Flats he is offered as the third hero of The Old Mill's selection.
                string shown = game.Do("frames 1", "click Canvas/Navigation/Quest Map/Button", "click Canvas/Quest Map/Locations/River Flats",
                    "click Canvas/Quest List/Quests/Quest List Item(Clone)", "frames 1", "click Canvas/Navigation/Hero Selection/Button", "show");
                Assert.Contains("Canvas/Hero Selection/Heroes/Hero Item(Clone)/Name#3 \"Wulf\"", shown);
            }
        }
    }
}
