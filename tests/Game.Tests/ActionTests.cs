/*
 * Drives round 1's interface through GameRun's scripted input, including clicks, right clicks,
 * drags, frame waits and the show listing, then checks the active hero and what show prints. Wheel
 * and Bubble are the scene path prefixes of the action wheel's items and of the confirmation
 * bubble. Assertions search the show text for these paths. PlayerSettings is static, so a test
 * that changes it restores it in finally.
 */
using System;
using System.Linq;
using Example;
using SolroRel;
using SolroRel.GameStates;
using SolroRel.InteractableObjects;
using SolroRel.PlayerSettingsData;
using SolroRel.TileObjectives;
using SolroRel.TurnOrderSystem;
using SolroRel.UnitGroups;
using SolroRel.Units;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>A unit's activation in round 1 of Mill Road: the action wheel, move, confirm, interact, end turn and rally.</summary>
    public class ActionTests
    {
        const string Wheel = "Canvas/Menus/Action Wheel/Items/";
        const string Bubble = "Canvas/Menus/Action Confirmation/";

        static IUnitScript Unit(string name) { return UnitController.GetUnits().First(unit => unit.Name == name); }

        /// <summary>
        /// The scene path of the board square at these coordinates, as the input commands expect.
        /// </summary>
        static string Square(int x, int y) { return string.Format("Board/Square Normal ({0}, {1})", x, y); }

        /// <summary>
        /// Right-clicks the active unit by name and returns the show listing after the wheel has
        /// had 30 frames to open.
        /// </summary>
        static string OpenWheel(GameRun game) { return game.Do("click right " + Active.Name, "frames 30", "show"); }

        [Fact]
        public void RightClickOnTheActiveHeroOpensItsActionWheel()
        {
            using (var game = Round1())
            {
                // Right-clicking an empty square must not open the wheel.
                Assert.DoesNotContain("Action Wheel", game.Do("click right " + Square(4, 4), "frames 30", "show"));
                string shown = OpenWheel(game);
                // The hero's standard attack is listed under its own name, next to three fixed
                // items. Each must appear as a button whose label matches its path.
                foreach (var item in new[] { Active.StandardAttack.Name, "移动", "结束回合", "互动" })
                    Assert.Contains(Wheel + item + " [button] \"" + item + "\"", shown);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void WithAutoConfirmAMoveWithinRangeHappensAtOnce()
        {
            using (var game = Round1())
            {
                // With confirmation off, a drag should move at once; the finally block turns it
                // back on for later tests.
                PlayerSettings.ShowActionConfirmation = false;
                try
                {
                    var hero = Active;
                    OpenWheel(game);
                    string shown = game.Do("click " + Wheel + "移动", "frames 30", "drag " + hero.Name + " " + Square(2, 1), "frames 5", "show");
                    Assert.Equal(new GridPoint(2, 1), hero.GridPoint);
                    Assert.True(hero.MovedThisTurn);
                    Assert.DoesNotContain(Bubble, shown);
                }
                finally { PlayerSettings.ShowActionConfirmation = true; }
            }
        }

        [Fact]
        public void AMoveLongerThanTheMovementRangeIsRefused()
        {
            using (var game = Round1())
            {
                var hero = Active;
                // The hero starts at (1, 2) with range 3, and (5, 1) is four columns away, which
                // is beyond its reach.
                Assert.Equal(new GridPoint(1, 2), hero.GridPoint);
                Assert.Equal(3, hero.MovementRange);
                Assert.DoesNotContain(Bubble, game.Do("drag " + hero.Name + " " + Square(5, 1), "frames 30", "show"));
                Assert.Equal(new GridPoint(1, 2), hero.GridPoint);
                Assert.False(hero.MovedThisTurn);
            }
        }

        [Fact]
        public void WithoutAutoConfirmTheMoveWaitsForTheConfirmBubble()
        {
            using (var game = Round1())
            {
                var hero = Active;
                // With the default settings, the drag only opens the bubble and the hero stays put
                // until Confirm is clicked.
                Assert.Contains(Bubble + "Confirm [button]", game.Do("drag " + hero.Name + " " + Square(2, 1), "frames 10", "show"));
                Assert.Equal(new GridPoint(1, 2), hero.GridPoint);
                Assert.DoesNotContain(Bubble, game.Do("click " + Bubble + "Confirm", "frames 10", "show"));
                Assert.Equal(new GridPoint(2, 1), hero.GridPoint);
            }
        }

        [Fact]
        public void ADoubleClickOnASquareInReachMovesThereAndCountsTheSquaresWalked()
        {
            using (var game = Round1())
            {
                var hero = Active;
                string completed = null;
                // Keeps the log message that begins "Drag Action Complete" while the two clicks
                // run, then unhooks the listener.
                Application.LogCallback log = (message, stackTrace, type) => { if (message.StartsWith("Drag Action Complete")) completed = message; };
                Application.logMessageReceived += log;
                game.Do("click " + Square(2, 1), "click " + Square(2, 1), "frames 10");
                Application.logMessageReceived -= log;
                Assert.Equal(new GridPoint(2, 1), hero.GridPoint);
                // The message must end by naming a Move of 2 squares from (1, 2) to (2, 1).
                Assert.EndsWith("; Move; 2", completed);
            }
        }

        [Fact]
        public void EndTurnPassesToTheNextToken()
        {
            using (var game = Round1())
            {
                var hero = Active;
                OpenWheel(game);
                game.Do("click " + Wheel + "结束回合", "frames 30", "click " + Bubble + "Confirm", "frames 60");
                Assert.True(hero.HasActivatedThisRound);
                Assert.NotNull(Active);
                Assert.NotSame(hero, Active);
            }
        }

        [Fact]
        public void PullingTheLeverSpendsTheHerosActionAndDisablesIt()
        {
            using (var game = Round1())
            {
                var hero = Active;
                // The lever is taken to be the first interactable object found in the scene.
                var lever = UnityEngine.Object.FindObjectOfType<InteractableObjectScript>();
                Assert.True(lever.Active);
                IUnitScript puller = null;
                UnitInteractedWithObject pulled = (unit, interacted) => puller = unit;
                LevelObjectivesController.OnUnitInteractedWithObject += pulled;
                OpenWheel(game);
                // Picks the interact item, clicks the lever's square at (0, 2), confirms, then
                // allows 120 frames for the interaction to finish.
                game.Do("click " + Wheel + "互动", "frames 30", "click " + Square(0, 2), "frames 10", "click " + Bubble + "Confirm", "frames 120");
                LevelObjectivesController.OnUnitInteractedWithObject -= pulled;
                Assert.Same(hero, puller);
                Assert.False(lever.Active);
                Assert.False(ObjectInteractionHandler.HasAnyInteractableObjects);
                Assert.True(hero.PerformedActionThisTurn);
            }
        }

        [Fact]
        public void AMinibossLeaderThatMovesRalliesUngroupedMinions()
        {
            // Starts on the token of a unit in the chief's group, so the chief is about to move.
            using (var game = Round1(() => Active.UnitGroup == Unit("Kobold Chief").UnitGroup))
            {
                var chief = Unit("Kobold Chief");
                var loner = UnitController.GetUnits().Single(unit => unit.Name == "Kobold Cutter" && unit.UnitGroup != chief.UnitGroup);
                // The other group's cutter leaves its group, so it has no status and can be
                // rallied.
                loner.LeaveGroup(loner.UnitGroup);
                Assert.Equal(GroupStatus.None, loner.GroupStatus);
                var start = chief.GridPoint;
                // Waits up to 600 frames for the chief to leave its square, then 60 more for the
                // rally to take effect.
                for (int i = 0; i < 600 && chief.GridPoint == start; i++) Engine.Step();
                game.Do("frames 60");
                Assert.NotEqual(start, chief.GridPoint);
                Assert.Same(chief.UnitGroup, loner.UnitGroup);
                Assert.Equal(GroupStatus.Member, loner.GroupStatus);
            }
        }

        [Fact]
        public void AQuickSecondRightClickStillOpensTheWheel()
        {
            using (var game = Round1())
            {
                // Both right clicks run without a frame between them; the second one must still
                // open the wheel.
                Assert.Contains(Wheel, game.Do("click right " + Square(4, 4), "click right " + Active.Name, "frames 30", "show"));
                Assert.Empty(game.Errors);
            }
        }
    }
}
