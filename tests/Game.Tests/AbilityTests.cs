/*
 * Checks how combat resolves on Mill Road: attacks, damage through block, armor and health, status
 * and tile effects across ticks, forced movement, and line of sight. Formation gives the level at
 * hero formation. HeroTurn tries seeds until round 1 opens on a heroes' token. Resolve starts
 * something, makes sure the combat queue runs, steps frames until it is done and gathers the
 * floating texts by unit name. Cast sends one aimed ability through that path. Most tests place
 * units with Place, act, then assert stats, squares and an empty game.Errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.Abilities.PhysicalEffects;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Abilities.TileEffects;
using SolroRel.Combat;
using SolroRel.CombatEvent;
using SolroRel.FloatingTextSystem;
using SolroRel.GameStates;
using SolroRel.GridSystem;
using SolroRel.LineOfSightSystem;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;
using TMPro;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>
    /// Attacks, abilities and their effects on the demo level's first tile, Mill Road (walls on (3, 2) and (3, 3), and in its far corner):
    /// Brannoc with the Iron Sword, Ysolde, the Kobold Chief (armor 1, health 4) and two Kobold Cutters.
    /// </summary>
    public class AbilityTests
    {
        /// <summary>The demo level's encounter at its hero formation, before any round.</summary>
        static GameRun Formation()
        {
            var game = new GameRun();
            game.EnterDemoLevel();
            // Five frames let the level settle after entering before tests read or move units.
            game.Do("frames 5");
            return game;
        }

        /// <summary>Round 1 at its first token, on the first seed that gives it to the heroes; the dice are handed out at random.</summary>
        static GameRun HeroTurn()
        {
            // Seeds 1 to 19 are tried. Each try builds a fresh level and seeds Unity's random
            // generator after entering but before Ready, so the dice and the first token follow
            // the seed.
            for (int seed = 1; seed < 20; seed++)
            {
                var game = Formation();
                UnityEngine.Random.InitState(seed);
                game.Do("click Canvas/Hero Formation/Ready", "frames 240", "click Canvas/Dice Assignment/Dice Assignment Panel(Clone)/Auto Assign");
                // Steps up to 200 frames until the primary action phase starts. A game whose first
                // token is not a hero's is disposed before the next seed.
                for (int i = 0; i < 200 && GameController.CurrentGameStateID != GameStateID.PrimaryActionPhase; i++) Engine.Step();
                if (TurnOrder.IsHumanTurn) return game;
                game.Dispose();
            }
            // Reached only if none of the 19 seeds gives the heroes the first token.
            throw new InvalidOperationException("no seed gives the heroes the first turn");
        }

        /// <summary>
        /// The index picks the nth unit with that name in GetUnits order; ElementAt throws if there
        /// are fewer.
        /// </summary>
        static IUnitScript Unit(string name, int index = 0) { return UnitController.GetUnits().Where(unit => unit.Name == name).ElementAt(index); }

        static ISquareScript Square(int x, int y) { return DungeonController.GetSquareScript(x, y); }

        /// <summary>
        /// Takes the first on-cast ability with this name, and GetFirst of that.
        /// </summary>
        static IAbilityComponent Ability(IUnitScript unit, string name) { return unit.GetAbilities(AbilityTriggerType.OnCast).First(a => a.Name == name).GetFirst(); }

        /// <summary>
        /// Starts something that queues combat actions, runs the queue if nothing runs it yet, and runs frames until the
        /// queue is done; returns the floating texts shown meanwhile, by unit.
        /// </summary>
        static ILookup<string, string> Resolve(Action start)
        {
            start();
            // Some starts already run the queue, for example the game state commands, so a second
            // run is started only when none is in progress.
            if (!CombatController.InProgress) CombatController.RunCombatQueue(null);
            var texts = new List<(string, string)>();
            // The i == 0 term steps at least one frame even if the queue finished at once. 600
            // frames is the cap.
            for (int i = 0; i < 600 && (i == 0 || CombatController.InProgress); i++)
            {
                Engine.Step();
                // Every frame collects each floating text with the name of the combat object above
                // it. A text stays on screen for several frames, so the same pair repeats.
                texts.AddRange(UnityEngine.Object.FindObjectsOfType<FloatingText>().Select(text => (text.GetComponentInParent<ICombatObject>().Name, text.GetComponent<TMP_Text>().text)));
            }
            // Fails if 600 frames were not enough for the queue to finish.
            Assert.False(CombatController.InProgress);
            // Distinct removes those repeats while keeping the order in which texts first
            // appeared, which the ordered damage assertions rely on.
            return texts.Distinct().ToLookup(text => text.Item1, text => text.Item2);
        }

        /// <summary>An aimed ability through the combat queue, as an activation begins its combat.</summary>
        static ILookup<string, string> Cast(IUnitScript unit, string ability, ISquareScript target)
        {
            bool ended = false;
            // No area points are given. The completion callback sets ended, which is checked to
            // show that the action finished.
            var texts = Resolve(() => CombatController.AddAbilityAction(unit, Ability(unit, ability), target, new List<AreaEffectPoint>(), () => ended = true));
            Assert.True(ended);
            return texts;
        }

        [Fact]
        public void AttackGoesThroughBlockThenArmorThenHealthAndTheTargetStrikesBack()
        {
            using (var game = HeroTurn())
            {
                IUnitScript brannoc = Unit("Brannoc"), chief = Unit("Kobold Chief");
                Place(chief, 2, 2);
                brannoc.Status.RemoveOnRoundEndEffects(); // the dice's bonuses left aside
                chief.Status.RemoveOnRoundEndEffects();
                // Trace: Block 1 on the chief and 3 power from Slash. The first point takes the
                // block, the second takes the chief's 1 armor and the third takes health from 4 to
                // 3.
                chief.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Block, 1, 1));
                brannoc.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Enpower, 1, 1));
                // Taken before the attack so that the chief's strike back can be measured as a
                // loss of 1 armor.
                int brannocArmor = brannoc.CurrentArmor;

                var slash = brannoc.StandardAttack.GetFirst(); // the Iron Sword's Slash, power 2, and 1 from Enpower
                var texts = Resolve(() =>
                {
                    // Goes through the same commands as a player's action: set active, choose
                    // Action, aim, then complete.
                    var commands = GameController.Instance.GameStateCommands;
                    commands.SetUnitAsActive(brannoc);
                    commands.SetUnitActivationType(UnitActivationType.Action);
                    commands.AimAction(brannoc, slash, chief.CurrentSquare);
                    commands.CompleteAimedAction(brannoc, slash, chief.CurrentSquare);
                });

                // Buff texts are filtered out; the chief's texts must show block, armor and heart
                // losses in that order, then its response.
                Assert.Equal(new[] { "-1<sprite name=\"Block\">", "-1<sprite name=\"Armor\">", "-1<sprite name=\"Heart\">", "Response!" },
                    texts["Kobold Chief"].Where(text => !text.StartsWith("Buff")));
                Assert.Equal((0, 0, 3), (chief.BlockAmount, chief.CurrentArmor, chief.CurrentHealth));
                Assert.Equal(brannocArmor - 1, brannoc.CurrentArmor);
                Assert.True(brannoc.PerformedActionThisTurn);
                Assert.Empty(game.Errors);
            }
        }

        /// <summary>
        /// Columns: hit power, block, armor, then the block, armor and health lost. For example,
        /// power 2 on 0 block and 1 armor costs 1 armor and then 1 health; power 4 on 1 and 1
        /// leaves 2 for health.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 1, 1, 0, 0)]
        [InlineData(2, 1, 1, 1, 1, 0)]
        [InlineData(4, 1, 1, 1, 1, 2)]
        [InlineData(2, 0, 1, 0, 1, 1)]
        [InlineData(2, 0, 0, 0, 0, 2)]
        public void DamageGoesThroughBlockThenArmorThenHealth(int power, int block, int armor, int blockLost, int armorLost, int healthLost)
        {
            using (var game = Formation())
            {
                IUnitScript brannoc = Unit("Brannoc"), cutter = Unit("Kobold Cutter");
                Place(cutter, 2, 2);
                cutter.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Block, block, 1));
                cutter.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Shell, armor, 1));
                // Slash's own power is 2, so Enpower of power - 2 makes the hit equal to the row's
                // power; the power 1 row applies an Enpower of -1.
                brannoc.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Enpower, power - 2, 1));
                int health = cutter.CurrentHealth;

                Cast(brannoc, "Slash", cutter.CurrentSquare);

                Assert.Equal((block - blockLost, armor - armorLost, health - healthLost), (cutter.BlockAmount, cutter.CurrentArmor, cutter.CurrentHealth));
                // The cutter must still be listed and targetable exactly when it has health left.
                Assert.Equal(cutter.CurrentHealth > 0, UnitController.GetUnits().Contains(cutter) && cutter.IsValidTarget);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void PoisonArrowPoisonsItsTarget()
        {
            using (var game = Formation())
            {
                IUnitScript ysolde = Unit("Ysolde"), chief = Unit("Kobold Chief");
                Place(chief, 1, 5);
                var texts = Cast(ysolde, "Poison Arrow", chief.CurrentSquare);

                var poison = chief.Status.GetAllStatusEffects().Single(effect => effect.ID == StatusEffectID.Poison);
                // Poison arrives with power 1 and 2 rounds remaining.
                Assert.Equal((1, 2), (poison.Power, poison.RemainingDuration));
                Assert.Contains("Debuff <sprite name=\"poison\">", texts["Kobold Chief"]);

                // it hurts on each action that the poisoned unit completes
                int health = chief.CurrentHealth;
                // Completing an action is what triggers poison, so the chief's completion handler
                // is run directly through Resolve.
                Resolve(((UnitScript)chief).CompletedAbilityAction);
                Assert.Equal(health - 1, chief.CurrentHealth);
                Assert.Empty(game.Errors);
            }
        }

        /// <summary>
        /// Columns: effect, power, duration, watched stat, its value on application and after the
        /// first and second tick. The chief starts at 3 health after the opening hit. Heal 1 lifts
        /// it to 4, Fire takes 1 per tick, and Poison stays at 3 because ticks alone do not trigger
        /// it.
        /// </summary>
        [Theory]
        [InlineData(StatusEffectID.Heal, 1, 0, "health", 4, 4, 4)]
        [InlineData(StatusEffectID.Wound, 1, 0, "health", 2, 2, 2)]
        [InlineData(StatusEffectID.Wound, 1, 2, "health", 2, 1, 1)]
        [InlineData(StatusEffectID.Fire, 1, 2, "health", 3, 2, 1)]
        [InlineData(StatusEffectID.Poison, 1, 2, "health", 3, 3, 3)]
        [InlineData(StatusEffectID.Toughen, 1, 2, "max health", 5, 5, 4)]
        [InlineData(StatusEffectID.Sicken, 1, 2, "max health", 3, 3, 4)]
        [InlineData(StatusEffectID.Shell, 1, 2, "armor", 2, 2, 1)]
        [InlineData(StatusEffectID.Break, 1, 2, "armor", 0, 0, 0)]
        [InlineData(StatusEffectID.Block, 2, 1, "block", 2, 0, 0)]
        [InlineData(StatusEffectID.Charm, 1, 1, "block", -1, 0, 0)]
        [InlineData(StatusEffectID.Enpower, 1, 2, "power", 1, 1, 0)]
        [InlineData(StatusEffectID.Weaken, 1, 2, "power", -1, -1, 0)]
        [InlineData(StatusEffectID.Hasten, 1, 2, "movement", 4, 4, 3)]
        [InlineData(StatusEffectID.Slow, 1, 2, "movement", 2, 2, 3)]
        [InlineData(StatusEffectID.Stop, 1, 1, "movement", 0, 3, 3)]
        public void StatusEffectsTickAndExpire(StatusEffectID id, int power, int duration, string stat, int applied, int afterTick1, int afterTick2)
        {
            using (var game = Formation())
            {
                var chief = Unit("Kobold Chief");
                // The opening point of damage leaves room for Heal and Toughen to show a change.
                Resolve(() => chief.DirectHealthChange(-1));
                var values = new Dictionary<string, Func<int>>
                {
                    ["health"] = () => chief.CurrentHealth, ["max health"] = () => chief.MaxHealth, ["armor"] = () => chief.CurrentArmor,
                    ["block"] = () => chief.Status.BlockModification, ["power"] = () => chief.Status.PowerModification, ["movement"] = () => chief.MovementRange,
                };
                var seen = new List<(int, bool)>();
                Resolve(() => chief.Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(null, id, power, duration)));
                seen.Add((values[stat](), chief.Status.HasStatusEffect(id)));
                for (int tick = 1; tick <= 2; tick++)
                {
                    Resolve(UnitController.Instance.TickStatusEffects);
                    seen.Add((values[stat](), chief.Status.HasStatusEffect(id)));
                }

                // The effect must still be present while its duration exceeds the ticks so far.
                // Effects with duration 0 act once and are never listed.
                Assert.Equal(new[] { (applied, duration > 0), (afterTick1, duration > 1), (afterTick2, duration > 2) }, seen);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void FirePotSetsItsSquareOnFire()
        {
            using (var game = Formation())
            {
                IUnitScript cutter = Unit("Kobold Cutter"), brannoc = Unit("Brannoc");
                Place(brannoc, 2, 5);
                Place(cutter, 5, 5);
                var texts = Cast(cutter, "Fire Pot", brannoc.CurrentSquare);

                Assert.Equal(TileEffectID.Fire, brannoc.CurrentSquare.CurrentTileEffect.ID);
                Assert.NotNull(GameObject.Find("Tile Effect - Fire1 at (2, 5)"));
                Assert.True(brannoc.Status.HasStatusEffect(StatusEffectID.Fire));
                Assert.Contains("Debuff <sprite name=\"fire\">", texts["Brannoc"]);
                Assert.Empty(game.Errors);
            }
        }

        [Theory]
        [InlineData(TileEffectID.Fire, StatusEffectID.Fire)]
        [InlineData(TileEffectID.Poison, StatusEffectID.Poison)]
        [InlineData(TileEffectID.Wound, StatusEffectID.Wound)]
        [InlineData(TileEffectID.Weaken, StatusEffectID.Weaken)]
        [InlineData(TileEffectID.Break, StatusEffectID.Break)]
        [InlineData(TileEffectID.Charm, StatusEffectID.Charm)]
        [InlineData(TileEffectID.Slow, StatusEffectID.Slow)]
        [InlineData(TileEffectID.Heal, StatusEffectID.Heal)]
        [InlineData(TileEffectID.Enpower, StatusEffectID.Enpower)]
        [InlineData(TileEffectID.Shell, StatusEffectID.Shell)]
        [InlineData(TileEffectID.Block, StatusEffectID.Block)]
        [InlineData(TileEffectID.Hasten, StatusEffectID.Hasten)]
        [InlineData(TileEffectID.Remedy, StatusEffectID.Remedy)]
        public void TileEffectsApplyOnEntryAndOnTickUntilTheyExpire(TileEffectID tile, StatusEffectID status)
        {
            using (var game = Formation())
            {
                var gained = new List<StatusEffectID>();
                // Counts every status effect any unit receives, so the total shows how many times
                // the tile applied.
                CombatEvents.OnUnitReceivedStatusEffect += (unit, effect) => gained.Add(effect.ID);
                // Tile effect graphics are found by the "Tile Effect - " prefix of their object
                // names.
                Func<int> graphics = () => UnityEngine.Object.FindObjectsOfType<GameObject>().Count(go => go.name.StartsWith("Tile Effect - "));

                // A tile of power 1, duration 2, not persistent, on an empty square: one graphic
                // and nothing applied yet.
                Resolve(() => TileEffectsController.CreateTileEffect(null, Square(2, 4), tile, 1, 2, false));
                Assert.Equal((tile, 1, 0), (Square(2, 4).CurrentTileEffect.ID, graphics(), gained.Count));

                // Ysolde stepping on gives the first application. Each of the two updates gives
                // one more, making three, and the second update also ends the tile and removes its
                // graphic.
                Resolve(() => Place(Unit("Ysolde"), 2, 4));
                Resolve(TileEffectsController.UpdateTileEffects);
                Assert.NotNull(Square(2, 4).CurrentTileEffect);
                Resolve(TileEffectsController.UpdateTileEffects);

                Assert.Equal(new[] { status, status, status }, gained);
                Assert.Equal((null, 0), (Square(2, 4).CurrentTileEffect, graphics()));
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void APersistentTileEffectIsNotOverwritten()
        {
            using (var game = Formation())
            {
                // The persistent Heal tile comes first; the later Fire must leave it in place.
                Resolve(() => TileEffectsController.CreateTileEffect(null, Square(2, 4), TileEffectID.Heal, 1, 2, true));
                Resolve(() => TileEffectsController.CreateTileEffect(null, Square(2, 4), TileEffectID.Fire, 1, 2, false));
                Assert.Equal(TileEffectID.Heal, Square(2, 4).CurrentTileEffect.ID);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void ShieldBashBlocksAndPushesItsTarget()
        {
            using (var game = Formation())
            {
                IUnitScript brannoc = Unit("Brannoc"), cutter = Unit("Kobold Cutter");
                // Brannoc and the cutter stand side by side at (4, 0) and (5, 0), so the bash
                // pushes the cutter one square to (6, 0) and gives Brannoc 1 block.
                Place(brannoc, 4, 0);
                Place(cutter, 5, 0);
                Cast(brannoc, "Shield Bash", cutter.CurrentSquare);

                Assert.Equal(new GridPoint(6, 0), cutter.GridPoint);
                Assert.Same(cutter, Square(6, 0).OccupyingObject);
                Assert.False(Square(5, 0).IsOccupied);
                Assert.Equal(1, brannoc.BlockAmount);
                Assert.Empty(game.Errors);
            }
        }

        /// <summary>
        /// Brannoc starts at x 1 and the cutter at x 4 on row 0; the columns give the aim, then
        /// Brannoc's and the cutter's final x. Push and Pull move the cutter one square away or
        /// next to Brannoc. Swap trades places. Leap and Teleport move Brannoc to the aimed square.
        /// </summary>
        [Theory]
        [InlineData(PhysicalEffectID.Push, 4, 1, 5)]
        [InlineData(PhysicalEffectID.Pull, 4, 1, 2)]
        [InlineData(PhysicalEffectID.Swap, 4, 4, 1)]
        [InlineData(PhysicalEffectID.Leap, 3, 3, 4)]
        [InlineData(PhysicalEffectID.Teleport, 6, 6, 4)]
        public void PhysicalEffectsMoveTheirSourceOrTarget(PhysicalEffectID id, int aimX, int sourceX, int targetX)
        {
            using (var game = Formation())
            {
                IUnitScript brannoc = Unit("Brannoc"), cutter = Unit("Kobold Cutter");
                Place(brannoc, 1, 0);
                Place(cutter, 4, 0);
                // Shield Bash only supplies an AbilityAction to carry source and target; the
                // target squares are set by hand to the aimed square.
                var action = new AbilityAction(brannoc, Ability(brannoc, "Shield Bash"), Square(aimX, 0)) { targetSquares = new[] { Square(aimX, 0) } };
                // The effect resolves directly, without the combat queue, so no frames are needed
                // before checking.
                PhysicalEffectFactory.CreatePhysicalEffect(id, 1).Resolve(action);

                Assert.Equal((new GridPoint(sourceX, 0), new GridPoint(targetX, 0)), (brannoc.GridPoint, cutter.GridPoint));
                Assert.Same(brannoc, Square(sourceX, 0).OccupyingObject);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void PushStopsAtAWall()
        {
            using (var game = Formation())
            {
                IUnitScript brannoc = Unit("Brannoc"), chief = Unit("Kobold Chief");
                Place(brannoc, 0, 2);
                Place(chief, 1, 2);
                var action = new AbilityAction(brannoc, Ability(brannoc, "Shield Bash"), chief.CurrentSquare) { targetSquares = new[] { chief.CurrentSquare } };
                // A push of 2 from (1, 2) would reach (3, 2), which holds a wall, so the chief
                // stops at (2, 2).
                PhysicalEffectFactory.CreatePhysicalEffect(PhysicalEffectID.Push, 2).Resolve(action);

                Assert.Equal(new GridPoint(2, 2), chief.GridPoint);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void LineOfSightIsBlockedByAWallAndByOpponentsButNotByAnAlly()
        {
            using (var game = Formation())
            {
                Place(Unit("Brannoc"), 2, 5);
                Place(Unit("Ysolde"), 3, 5);
                Place(Unit("Kobold Chief"), 4, 5);
                Place(Unit("Kobold Cutter"), 3, 4);
                Place(Unit("Kobold Cutter", 1), 4, 4);

                // (2, 2) to (4, 2) crosses the wall at (3, 2). Ysolde at (3, 5) is an ally and
                // does not block. The cutter at (3, 4) is an opponent and does.
                Assert.False(LineOfSight.HasLineOfSightFromTo(new GridPoint(2, 2), new GridPoint(4, 2), Allegiance.Heroes, false));
                Assert.True(LineOfSight.HasLineOfSightFromTo(new GridPoint(2, 5), new GridPoint(4, 5), Allegiance.Heroes, false));
                Assert.False(LineOfSight.HasLineOfSightFromTo(new GridPoint(2, 4), new GridPoint(4, 4), Allegiance.Heroes, false));
                Assert.Empty(game.Errors);
            }
        }
    }
}
