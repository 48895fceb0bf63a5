/*
 * Plays the demo quest through its tiles and checks what follows: objective progress, the victory
 * or defeat state, the end-of-encounter popup's buttons, the top bar's retreat, and the heroes'
 * health and loot carried forward. Units are killed by queuing direct damage through
 * CombatController and running the queue, not by fighting. The popup is read by matching known
 * button names against the "show" text. The guild-hall test reloads the auto save folder to check
 * what was written there.
 */
using System.Linq;
using DataStorage;
using DataStorage.Inventory;
using Example;
using SolroRel;
using SolroRel.Adventures;
using SolroRel.Combat;
using SolroRel.GameStates;
using SolroRel.TileObjectives;
using SolroRel.UI;
using SolroRel.Units;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>Objectives, victory and defeat, the end-of-encounter popup, the top bar, and the heroes' health between tiles.</summary>
    public class EncounterEndTests
    {
        /// <summary>
        /// Path prefix of the popup's buttons.
        /// </summary>
        const string Popup = "Canvas/Menus/Encounter End/Buttons/";
        /// <summary>
        /// Item identifier matched against the inventory's ItemIdentifier in the guild-hall test.
        /// </summary>
        const string SmokeBomb = "7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a10";
        /// <summary>
        /// Confirm button of the confirmation popup used by Replay, Retreat and Restart.
        /// </summary>
        const string Confirm = "Canvas/Menus/Confirmation Popup/Box/Confirm";
        /// <summary>
        /// This order fixes the order Buttons returns, so every expected array below lists buttons
        /// in it.
        /// </summary>
        static readonly string[] PopupButtons = { "Continue", "Guild Hall", "Retreat", "Save", "Load", "Replay", "Restart", "Main Menu" };

        static IUnitScript Unit(string name) { return UnitController.GetUnits().First(unit => unit.Name == name); }

        /// <summary>Wounds a unit through the combat queue, as an effect would; the test's quicker way than a fight.</summary>
        static void Wound(GameRun game, IUnitScript unit, int wounds)
        {
            // Queues a direct action with no source and an amount of -wounds, so wounding by 3
            // queues -3; the queue runs at once and 60 frames let its effects settle.
            CombatController.AddDirectAction(null, unit, new DirectActionData("Test", -wounds));
            CombatController.RunCombatQueue(null);
            game.Do("frames 60");
        }

        static void KillAll(GameRun game, Allegiance side)
        {
            // Each unit takes wounds equal to its current health, which brings it to zero; 120
            // more frames let the encounter end.
            foreach (var unit in UnitController.GetUnitsOfAllegiance(side)) Wound(game, unit, unit.CurrentHealth);
            game.Do("frames 120");
        }

        /// <summary>The popup's buttons that are shown.</summary>
        static string[] Buttons(GameRun game)
        {
            string shown = game.Do("show");
            // Keeps only the known buttons whose entry appears in the text; a button missing from
            // PopupButtons is never reported.
            return PopupButtons.Where(button => shown.Contains(Popup + button + " [button]")).ToArray();
        }

        [Fact]
        public void KillingTheLastKoboldWinsTheTileAndVictoryIsSetOnce()
        {
            using (var game = DemoLevel())
            {
                int ends = 0;
                // Counts every change into EncounterEnd, so a second end would show as ends = 2.
                GameController.OnGameStateChanged += id => { if (id == GameStateID.EncounterEnd) ends++; };
                KillAll(game, Allegiance.Consul);
                Assert.Equal(VictoryState.Victory, GameController.Instance.VictoryState);
                Assert.Equal(GameStateID.EncounterEnd, GameController.CurrentGameStateID);

                // A later Defeat must neither replace the victory nor start a second encounter
                // end.
                GameController.Instance.SetVictoryState(VictoryState.Defeat);
                game.Do("frames 60");
                Assert.Equal(VictoryState.Victory, GameController.Instance.VictoryState);
                Assert.Equal(1, ends);
                Assert.Contains("Canvas/Menus/Encounter End/Banners/Encounter Victory", game.Do("show"));
                Assert.True(AdventureManager.Instance.EncounterIsCompleted);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void PullingTheLeverCompletesMillRoadsOptionalObjectiveAndAddsItsReward()
        {
            using (var game = DemoLevel())
            {
                string shown = game.Do("show");
                // Mill Road lists its optional objective with 0 of 1 levers pulled.
                Assert.Contains("Canvas/Objectives/List/Tile Objective(Clone)/Name \"Open the Store (可选)\"", shown);
                Assert.Contains("\"Pull the lever by the road (0/1)\"", shown);
                var lever = Object.FindObjectOfType<SolroRel.InteractableObjects.InteractableObjectScript>();
                Assert.True(lever.Active);

                // Completes the interaction directly for Ysolde without the wheel; the objective
                // then reads complete and 1/1, and its Smoke Bomb reward joins the dropped loot.
                lever.CompleteUnitInteraction(Unit("Ysolde"));
                shown = game.Do("frames 60", "show");
                Assert.Contains("\"Open the Store (完成)\"", shown);
                Assert.Contains("\"Pull the lever by the road (1/1)\"", shown);
                Assert.Equal(new[] { "Smoke Bomb" }, AdventureManager.Instance.GetDroppedLoot().Select(item => item.Name));
            }
        }

        [Fact]
        public void PopupButtonsFollowVictoryOrDefeat()
        {
            using (var game = DemoLevel())
            {
                KillAll(game, Allegiance.Consul);
                // After a win the popup shows every button except Guild Hall.
                Assert.Equal(new[] { "Continue", "Retreat", "Save", "Load", "Replay", "Restart", "Main Menu" }, Buttons(game));
            }
            // A second, fresh run covers defeat.
            using (var game = DemoLevel())
            {
                KillAll(game, Allegiance.Heroes);
                Assert.Equal(VictoryState.Defeat, GameController.Instance.VictoryState);
                Assert.Contains("Canvas/Menus/Encounter End/Banners/Defeat", game.Do("show"));
                // After a defeat Continue, Guild Hall and Save are gone, and the encounter is not
                // marked complete.
                Assert.Equal(new[] { "Retreat", "Load", "Replay", "Restart", "Main Menu" }, Buttons(game));
                Assert.False(AdventureManager.Instance.EncounterIsCompleted);
            }
        }

        [Fact]
        public void HealthCarriesToTheNextTileAndTheFallenRecoverByTheDifficultysAmount()
        {
            using (var game = DemoLevel())
            {
                // The difficulty restores half of a fallen hero's health.
                Assert.Equal(0.5f, AdventureManager.Instance.DifficultySetting.DeathRecoveryAmount);
                var heroes = AdventureManager.Instance.AllHeroes;
                // Max health is read before any wound; the heroes come in the order Brannoc,
                // Ysolde.
                int brannoc = heroes[0].MaxHealth, ysolde = heroes[1].MaxHealth;
                Wound(game, Unit("Brannoc"), 1);
                // Wounding Ysolde by her full max health brings her to zero.
                Wound(game, Unit("Ysolde"), ysolde);
                KillAll(game, Allegiance.Consul);
                // Recovery rounds up: a max of 7 would give CeilToInt(3.5) = 4.
                int recovered = Mathf.CeilToInt(ysolde * 0.5f);
                // SpawnHealth already holds the next tile's values once the tile is won: Brannoc
                // keeps his wound and Ysolde gets the recovered amount.
                Assert.Equal(new[] { brannoc - 1, recovered }, heroes.Select(hero => hero.SpawnHealth));

                // Continue loads Mill Cellar, where each hero shows that health over its max and
                // the objective reads (2).
                game.Do("click " + Popup + "Continue");
                game.RunUntilScene(Scenes.Game);
                string shown = game.Do("frames 30", "show");
                Assert.True(SceneManager.GetSceneByName("Mill Cellar").isLoaded);
                Assert.Contains(string.Format("Brannoc [unit, Heroes, health {0}/{1}", brannoc - 1, brannoc), shown);
                Assert.Contains(string.Format("Ysolde [unit, Heroes, health {0}/{1}", recovered, ysolde), shown);
                Assert.Contains("\"Defeat the kobolds (2)\"", shown);
            }
        }

        [Fact]
        public void WinningBothTilesAndGoingBackToTheGuildHallRecordsTheQuestOnceWithItsLoot()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                // This run enters Old Mill from the guild hall instead of the demo helper.
                game.StartOldMill();
                game.RunUntilScene(Scenes.Game);
                game.Do("frames 30");
                // The lever is pulled on the first tile to earn the Smoke Bomb before the tile is
                // won.
                Object.FindObjectOfType<SolroRel.InteractableObjects.InteractableObjectScript>().CompleteUnitInteraction(Unit("Brannoc"));
                KillAll(game, Allegiance.Consul);
                game.Do("click " + Popup + "Continue");
                game.RunUntilScene(Scenes.Game);
                game.Do("frames 30");
                KillAll(game, Allegiance.Consul);
                // With both tiles won the quest is complete, and the popup offers Guild Hall in
                // place of Continue and Retreat.
                Assert.True(AdventureManager.Instance.QuestIsCompleted);
                Assert.Equal(new[] { "Guild Hall", "Save", "Load", "Replay", "Restart", "Main Menu" }, Buttons(game));

                game.Do("click " + Popup + "Guild Hall");
                game.RunUntilScene(Scenes.GuildHall);
                Assert.True(AdventureManager.InstanceIsNull);
                // The active profile's auto save folder; loading quest completion and inventory
                // from it reads back what the return to the guild hall wrote.
                string saved = ProfileManagement.Instance.CurrentActiveProfile.SaveSlots.Single(slot => slot.IsAutoSave).SaveSlotFolderPath;
                QuestCompletion.Instance.Load(saved);
                PlayerInventory.Instance.Load(saved);
                // The quest is recorded once and the inventory holds 2 Smoke Bombs.
                Assert.Single(QuestCompletion.Instance.CompletedQuests, quest => quest.QuestIdentifier == Ids.OldMill);
                Assert.Equal(2, PlayerInventory.Instance.InventoryItems.Single(item => item.ItemIdentifier == SmokeBomb).Count);
            }
        }

        [Fact]
        public void ReplayAfterTheQuestIsWonRecordsItOnce()
        {
            using (var game = DemoLevel())
            {
                KillAll(game, Allegiance.Consul);
                game.Do("click " + Popup + "Continue");
                game.RunUntilScene(Scenes.Game);
                game.Do("frames 30");
                KillAll(game, Allegiance.Consul);
                // Replay asks for confirmation; after confirming, the guild hall loads and the
                // quest is still recorded exactly once.
                game.Do("click " + Popup + "Replay", "frames 30", "click " + Confirm);
                game.RunUntilScene(Scenes.GuildHall);
                Assert.Single(QuestCompletion.Instance.CompletedQuests, quest => quest.QuestIdentifier == Ids.OldMill);
            }
        }

        [Fact]
        public void TopBarRetreatAsksThenLeavesTheQuestForTheGuildHall()
        {
            using (var game = DemoLevel())
            {
                // The top bar's retreat first opens the confirmation popup with its warning text.
                game.Do("click Canvas/Top Bar/Retreat", "frames 30");
                Assert.Contains("Canvas/Menus/Confirmation Popup/Box/Text \"确定放弃该任务?\n(将会丢失所有进度)\"", game.Do("show"));
                // Confirming leaves for the guild hall and clears the adventure singleton.
                game.Do("click " + Confirm);
                game.RunUntilScene(Scenes.GuildHall);
                Assert.True(AdventureManager.InstanceIsNull);
            }
        }

        [Fact]
        public void CancellingARestartLeavesThePopupInCharge()
        {
            using (var game = DemoLevel())
            {
                KillAll(game, Allegiance.Consul);
                // Restart opens the confirmation and Cancel closes it; the popup's buttons stay
                // shown and a menu stays active, with no errors logged.
                game.Do("click " + Popup + "Restart", "frames 30", "click Canvas/Menus/Confirmation Popup/Box/Cancel", "frames 30");
                Assert.Contains(Popup + "Continue [button]", game.Do("show"));
                Assert.True(GameSceneMenuController.AMenuIsActive);
                Assert.Empty(game.Errors);
            }
        }
    }
}
