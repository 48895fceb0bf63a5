/*
 * Checks the dice phase of the demo level's first tile. AtTheDicePhase seeds Unity's random
 * generator before the dice are rolled, so every test sees the same faces. The tests then drag
 * dice onto hero cards, hero units and enemy cards, or auto-assign them, and check the assigned
 * faces, status effects, the remaining dice and the game state.
 */
using System.Linq;
using Example;
using SolroRel;
using SolroRel.Abilities.StatusEffects;
using SolroRel.DiceSystem;
using SolroRel.GameStates;
using SolroRel.Units;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DiceTests
    {
        /// <summary>
        /// Path prefix of the dice objects; each name goes on with size and side, e.g. "d4
        /// (Heroes)".
        /// </summary>
        const string Dice = "Dice Controller/Dice System/Action Dice - ";

        /// <summary>
        /// The demo level's first tile from the hero formation to the dice phase, the dice rolled and lined up. Seed 4
        /// gives the heroes the first turn, a PowerBonus on Ysolde's d4 and a Heal on Brannoc's d6, and the kobolds'
        /// d4 a BlockBonus.
        /// </summary>
        static GameRun AtTheDicePhase()
        {
            var game = new GameRun();
            game.EnterDemoLevel();
            // The seed must be set before the Ready click triggers the roll, or the faces named
            // above would not hold.
            Random.InitState(4);
            // 240 frames let the formation close and the dice roll and line up.
            game.Do("frames 5", "click Canvas/Hero Formation/Ready", "frames 240");
            return game;
        }

        static IUnitScript Unit(string name) { return UnitController.GetUnits().First(unit => unit.Name == name); }

        [Fact]
        public void RolledDiceGoToTheHeroesTheyAreDroppedOnAndTheRoundBegins()
        {
            using (var game = AtTheDicePhase())
            {
                string shown = game.Do("show");
                Assert.Contains(Dice + "d4 (Heroes) [die, PowerBonus]", shown);
                Assert.Contains(Dice + "d6 (Heroes) [die, Heal]", shown);
                Assert.Contains(Dice + "d4 (Consul) [die, BlockBonus]", shown);

                // Dropping the d4 on Brannoc's card gives him a PowerBonusDice as his only status
                // effect; Single throws on zero or several effects.
                game.Do("drag " + Dice + "d4 (Heroes) Canvas/Unit Cards/Hero Cards/Hero Card - Brannoc", "frames 30");
                Assert.True(Unit("Brannoc").Status.GetAllStatusEffects().Single() is PowerBonusDice);

                // The d6 is dropped on Ysolde's unit rather than a card; after that the kobolds
                // hold their BlockBonus and the round is in the primary action phase.
                game.Do("drag " + Dice + "d6 (Heroes) Ysolde", "frames 30");
                Assert.Equal(ActionDiceFace.Heal, Unit("Ysolde").AssignedDice);
                Assert.Equal(ActionDiceFace.BlockBonus, Unit("Kobold Chief").AssignedDice);
                Assert.Equal(GameStateID.PrimaryActionPhase, GameController.CurrentGameStateID);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void HerosDieDroppedOnAnEnemyCardIsRefused()
        {
            using (var game = AtTheDicePhase())
            {
                // A hero die dropped on a monster card is refused: the chief gets no face and the
                // die keeps its PowerBonus.
                game.Do("drag " + Dice + "d4 (Heroes) Canvas/Unit Cards/Monster Cards/Monster Card - Kobold Chief", "frames 30");
                Assert.Equal(ActionDiceFace.None, Unit("Kobold Chief").AssignedDice);
                Assert.Contains(Dice + "d4 (Heroes) [die, PowerBonus]", game.Do("show"));
                // No die was spent, so the count matches the count before the drop.
                Assert.Equal(4, Object.FindObjectOfType<DiceController>().RemainingDiceCount); // with the Kobold Den's d4
            }
        }

        [Fact]
        public void AutoAssignPutsEachDieOnItsOwnTurnOrderSlot()
        {
            using (var game = AtTheDicePhase())
            {
                // Auto Assign places every die in one click; a single frame is waited before
                // reading.
                string shown = game.Do("click Canvas/Dice Assignment/Dice Assignment Panel(Clone)/Auto Assign", "frames 1", "show");
                // Counts "show" lines under the turn order whose path has a Dice part; 4 means
                // each die sits on its own slot.
                Assert.Equal(4, shown.Split('\n').Count(line => line.Contains("Canvas/Turn Order/") && line.Contains("/Dice")));
                Assert.Empty(game.Errors);
            }
        }
    }
}
