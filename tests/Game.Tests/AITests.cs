/*
 * Checks the kobolds' AI and the Kobold Den spawner by driving the demo level through GameRun and
 * stepping the engine frame by frame. Each test starts from Round1, which waits for a condition,
 * or from DemoLevel, then moves units with Place and advances play. PlayUntil plays the heroes'
 * side passively so that the AI tokens come around. FirstHeroHit hooks a static combat event and
 * records the first hero that takes damage, which the tests then poll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using SolroRel;
using SolroRel.AI.ActionSolvers;
using SolroRel.Combat;
using SolroRel.CombatEvent;
using SolroRel.DiceSystem;
using SolroRel.Factions;
using SolroRel.GameStates;
using SolroRel.GridSystem;
using SolroRel.PlayerSettingsData;
using SolroRel.TurnOrderSystem;
using SolroRel.UnitGroups;
using SolroRel.Units;
using SolroRel.Zones;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>
    /// The kobolds' side on the demo level's first tile, Mill Road: the AI's turns, and the Kobold Den at (7, 2), a
    /// spawner whose thresholds (2 and 4 darkness power) call one Kobold Cutter or two.
    /// </summary>
    public class AITests
    {
        /// <summary>
        /// Runs frames until the condition holds, as a player who only ends the heroes' turns would play: the dice are
        /// handed out by Auto Assign, each hero ends its turn through the action wheel, the kobolds act on their own.
        /// </summary>
        static void PlayUntil(GameRun game, Func<bool> done, int maxFrames = 6000)
        {
            // The condition is checked before every frame, so no frame runs if it already holds;
            // maxFrames caps the loop.
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                // In setup, it waits 240 frames before clicking Auto Assign, so the dice come out
                // the same way each time.
                if (GameController.CurrentGameStateID == GameStateID.SetupPhase)
                    game.Do("frames 240", "click Canvas/Dice Assignment/Dice Assignment Panel(Clone)/Auto Assign");
                else if (TurnOrder.IsHumanTurn && Active != null && Active.Allegiance == Allegiance.Heroes && !CombatController.InProgress)
                    game.Do("mouse 0 0", "frames 1", "click right " + Active.Name, "frames 30",
                        "click Canvas/Menus/Action Wheel/Items/结束回合", "frames 30", "click Canvas/Menus/Action Confirmation/Confirm");
                // The engine steps on every pass, including right after the scripted input.
                Engine.Step();
            }
            // This fails the test when the frame budget runs out before the condition holds.
            Assert.True(done());
        }

        /// <summary>
        /// First throws if no unit has this name.
        /// </summary>
        static IUnitScript Unit(string name) { return UnitController.GetUnits().First(unit => unit.Name == name); }

        /// <summary>
        /// Only cutters that are still valid targets count, so the two Kobold Cutters already on
        /// the level form the base count.
        /// </summary>
        static List<IUnitScript> Cutters { get { return UnitController.GetUnits().Where(unit => unit.Name == "Kobold Cutter" && unit.IsValidTarget).ToList(); } }

        /// <summary>The first hero that a hit reaches from now on.</summary>
        static Func<IUnitScript> FirstHeroHit()
        {
            IUnitScript hit = null;
            // Only the first damaged hero is kept; later hits and non-heroes are ignored. If the
            // target is not an IUnitScript, the cast gives null, so the handler keeps waiting.
            CombatEvents.OnUnitReceivedDamage += target => { if (hit == null && target.Allegiance == Allegiance.Heroes) hit = target as IUnitScript; };
            // A getter is returned rather than a value, so callers can poll it each frame while
            // PlayUntil runs.
            return () => hit;
        }

        [Theory]
        [InlineData(GameSpeed.Normal)]
        [InlineData(GameSpeed.Fast)]
        [InlineData(GameSpeed.Instant)]
        public void OnTheirTokenTheKoboldsMoveAndAttackAHeroAtEachGameSpeed(GameSpeed speed)
        {
            // GameSpeed is a static player setting; the finally block puts it back to Normal so
            // that later tests run at the usual speed.
            try
            {
                // Round1 stops at the first AI token, so Active is the kobold about to move.
                using (var game = Round1(() => TurnOrder.IsAITurn))
                {
                    PlayerSettings.GameSpeed = speed;
                    var kobold = Active;
                    var start = kobold.GridPoint;
                    var animator = kobold.GameObject.GetComponentInChildren<Animator>();
                    var hit = FirstHeroHit();
                    int pickedUpFrames = 0;
                    // Counts the frames in which the "Picked Up" animator flag is set, until the
                    // kobold leaves its square or 600 frames pass; Engine.Step runs in the loop's
                    // increment.
                    for (int i = 0; i < 600 && kobold.GridPoint == start; i++, Engine.Step()) if (animator.GetBool("Picked Up")) pickedUpFrames++;
                    Assert.NotEqual(start, kobold.GridPoint);
                    // Normal walks and Fast zips the unit along its path, held up; Instant pops it onto the end square.
                    Assert.Equal(speed != GameSpeed.Instant, pickedUpFrames > 0);
                    Assert.True(kobold.MovedThisTurn);
                    // Once the kobold has moved, play goes on for up to 1500 frames until a hero
                    // is damaged.
                    PlayUntil(game, () => hit() != null, 1500);
                    Assert.Empty(game.Errors);
                }
            }
            finally { PlayerSettings.GameSpeed = GameSpeed.Normal; }
        }

        [Fact]
        public void TheAIAttacksTheHeroItRanksFirstByAggroBeforeTheNearerOne()
        {
            using (var game = Round1(() => Active.Name == "Kobold Chief"))
            {
                var chief = Active;
                // At (2, 1) the chief is 1 square from Brannoc and 2 from Ysolde, so distance
                // alone would pick Brannoc.
                Place(chief, 2, 1);
                Assert.Equal(1, GridPoint.Distance(chief.GridPoint, Unit("Brannoc").GridPoint));
                Assert.Equal(2, GridPoint.Distance(chief.GridPoint, Unit("Ysolde").GridPoint));
                // Raising Ysolde's aggro by 2 puts her first in the chief's ranking, so she should
                // be hit first even though she is farther away.
                Unit("Ysolde").AdjustAggro(2);
                var hit = FirstHeroHit();
                PlayUntil(game, () => hit() != null, 600);
                Assert.Same(Unit("Ysolde"), hit());
            }
        }

        [Fact]
        public void ASpawnersThresholdIsCrossedBySkullDice()
        {
            // Starts on a human token with the den at 0 power, so the skulls below are its only
            // source of power.
            using (var game = Round1(() => TurnOrder.IsHumanTurn && Den.DarknessPower == 0))
            {
                var den = Den;
                Assert.Equal(new[] { 2, 4 }, den.Data.SpawnerThresholds.Select(threshold => threshold.DarknessPowerThreshold));

                // Below its first threshold the den only gains power when it activates.
                den.AssignActionDice(ActionDiceFace.Skull);
                // One skull gives 1 power. When the den activates at 1, below its first threshold
                // of 2, it gains 1 more and spawns nothing, so the count stays at the level's two
                // cutters.
                Assert.Equal(1, den.DarknessPower);
                den.Activate();
                // Runs the combat queue that Activate filled; the frames that follow let any spawn
                // finish.
                CombatController.RunCombatQueue(delegate { });
                game.Do("frames 200");
                Assert.Equal(2, den.DarknessPower);
                Assert.Equal(2, Cutters.Count);

                // Two more skulls reach its last threshold, where it always spawns: the warband, two cutters, for 4 power.
                den.AssignActionDice(ActionDiceFace.SkullX2);
                // Two more skulls take it from 2 to 4. On activation it calls two cutters and
                // spends all 4 power, which brings it to 0 with four cutters.
                Assert.Equal(4, den.DarknessPower);
                den.Activate();
                CombatController.RunCombatQueue(delegate { });
                game.Do("frames 200");
                Assert.Equal(0, den.DarknessPower);
                Assert.Equal(4, Cutters.Count);
            }
        }

        [Fact]
        public void ASpawnerWithOnlyOnDeathActionsKeepsThemForItsDeath()
        {
            using (var game = DemoLevel())
            {
                // Works on the result of Copy on the den's base unit data and replaces its meter
                // actions with a single on-death action costing 2.
                var data = (CharacterData.Spawner.SpawnerUnitData)((CharacterData.Spawner.SpawnerUnitData)Den.Data.BaseUnitData).Copy();
                data.DarknessMeterActions.Clear();
                data.DarknessMeterActions.Add(new CharacterData.Spawner.DarknessMeterAction { Cost = 2, IsOnDeath = true });
                // SpawnPointData has to list that action among its on-death actions even when the
                // den has no other actions.
                Assert.Single(new SpawnPointData(data).OnDeathSpawnerActions);
            }
        }

        [Fact]
        public void OnItsTokenASpawnerPastItsThresholdCallsReinforcementsBesideIt()
        {
            using (var game = Round1(() => TurnOrder.IsHumanTurn))
            {
                var den = Den;
                // Four skulls put the den at its last threshold before its own token comes up, so
                // its activation alone should spawn the warband.
                den.AssignSkulls(4);
                PlayUntil(game, () => Cutters.Count == 4);
                // The newcomers are taken to be the cutters after the first two in GetUnits order.
                foreach (var cutter in Cutters.Skip(2))
                {
                    // Each newcomer must stand within 2 squares of the den and belong to the
                    // Consul allegiance.
                    Assert.True(GridPoint.Distance(den.GridPoint, cutter.GridPoint) <= 2);
                    Assert.Equal(Allegiance.Consul, cutter.Allegiance);
                }
                Assert.True(den.HasActivatedThisRound);

                // The next round the reinforcements act on the kobolds' tokens.
                var newcomers = Cutters.Skip(2).ToList();
                // Play continues into later tokens until one of the newcomers has moved on its own
                // turn.
                PlayUntil(game, () => newcomers.Any(cutter => cutter.MovedThisTurn));
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void AUnitWithNoAllegianceIsNotItsOwnEnemy()
        {
            using (var game = DemoLevel())
            {
                var chief = Unit("Kobold Chief");
                // With Allegiance.None, the unit standing on the search square must not come back
                // as its own closest enemy or appear in its priority list.
                Assert.NotSame(chief, UnitHelper.GetClosestEnemyTarget(chief.GridPoint, Allegiance.None));
                Assert.DoesNotContain(UnitHelper.GetEnemyTargetsPriorityList(chief, Allegiance.None), target => target == chief);
            }
        }

        [Fact]
        public void AFleeingUnitMovesTowardsTheNearestSquadLeaderEvenIfItIsListedFirst()
        {
            using (var game = DemoLevel())
            {
                IUnitScript chief = Unit("Kobold Chief");
                var leaders = UnitGroupController.GetAllSquadLeaders();
                // The chief is first in the leaders list. The mover is a cutter that leads no
                // squad.
                Assert.Same(chief, leaders[0]);
                IUnitScript mover = UnitController.GetUnits().First(unit => unit.Name == "Kobold Cutter" && !leaders.Contains(unit));
                // Ysolde, the second leader and the mover are spread along far edges, so the
                // nearest leader is a real choice and not simply the first in the list.
                Place(Unit("Ysolde"), 5, 5);
                Place((IUnitScript)leaders[1], 0, 5);
                Place(mover, 6, 0);
                // These are the squares the mover can reach this turn; the solver's target is
                // compared against the best of them.
                var walkable = GridZoneController.GetWalkablePointsFrom(mover.CurrentSquare, mover.MovementRange, mover as ICombatObject);
                var move = new SolveMoveToNearestSquadLeader().Solve(mover);
                // The target must be as close to the chief as the closest reachable square can be.
                Assert.Equal(walkable.Min(point => GridPoint.Distance(point, chief.GridPoint)), GridPoint.Distance(move.target, chief.GridPoint));
                Assert.Empty(game.Errors);
            }
        }
    }
}
