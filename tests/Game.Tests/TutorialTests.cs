/*
 * Plays the Training Yard tutorial, started as the main menu's second demo level, and checks its
 * slides, its dice trigger and the input lock of its select step. AtTheHeroesTurn drives a run to
 * the heroes' first activation. The trigger test repeats those steps but stops before the dice are
 * assigned, so it can attach its own trigger first. The checks use the "show" text, a counter on
 * the trigger's event, the active tutorial on TutorialController, and the errors the run has
 * logged.
 */
using System.Linq;
using Example;
using SolroRel;
using SolroRel.CombatEvent;
using SolroRel.DiceSystem;
using SolroRel.Tutorials;
using SolroRel.Units;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The combat tutorial of the Training Yard: its slides, pop-ups and triggers, and the locks they set.</summary>
    public class TutorialTests
    {
        const string Tutorial = "Tutorial Canvas/";
        /// <summary>
        /// The heroes' d4 action dice share this path; "#1" picks the first.
        /// </summary>
        const string Die = "Dice Controller/Dice System/Action Dice - d4 (Heroes)";

        /// <summary>The tutorial quest from the main menu's demo levels, to the heroes' first activation: the welcome
        /// slide confirmed, the formation readied, the dice pop-up closed and the dice handed out.</summary>
        static GameRun AtTheHeroesTurn()
        {
            // The run is returned undisposed; callers dispose it with using.
            var game = new GameRun();
            game.RunUntilScene(Scenes.MainMenu);
            game.Do("click Canvas/Demo Levels/Demo Level(Clone)#2");
            game.RunUntilScene(Scenes.Game);
            game.Do("frames 30", "click " + Tutorial + "Tutorial Panel/Confirm", "click Canvas/Hero Formation/Ready", "frames 240",
                "click " + Tutorial + "Dice Pop-up/Next", "click " + Tutorial + "Dice Pop-up/Ready", "frames 30",
                "click Canvas/Dice Assignment/Dice Assignment Panel(Clone)/Auto Assign", "frames 120");
            return game;
        }

        [Fact]
        public void TheTrainingYardIsPlayedToItsVictory()
        {
            using (var game = AtTheHeroesTurn())
            {
                Assert.Contains(Tutorial + "Tutorial Panel/Slide [image Click Ysolde", game.Do("show"));
                game.Do("click Ysolde", "frames 10");
                // Clicking Ysolde moves the slide on to the drag step.
                Assert.Contains(Tutorial + "Tutorial Panel/Slide [image Drag Ysolde onto the marked square", game.Do("show"));

                // Moves Ysolde through the wheel onto the marked square (2, 3) and confirms.
                game.Do("click right Ysolde", "frames 30", "click Canvas/Menus/Action Wheel/Items/移动", "frames 30",
                    "drag Ysolde Board/Square Normal (2, 3)", "click Canvas/Menus/Action Confirmation/Confirm", "frames 120");
                Assert.Contains(Tutorial + "Training Done/Ready [button]", game.Do("show"));

                string shown = game.Do("click " + Tutorial + "Training Done/Ready", "frames 120", "show");
                Assert.Contains("Canvas/Menus/Encounter End/Quest/State \"任务完成！\"", shown);
                // The tutorial's encounter end shows the quest state and no Retreat button.
                Assert.DoesNotContain("Canvas/Menus/Encounter End/Buttons/Retreat", shown);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void ATriggerFiresTheFirstTimeAHeroGetsADieAndNotAgain()
        {
            var game = new GameRun();
            using (game)
            {
                game.RunUntilScene(Scenes.MainMenu);
                game.Do("click Canvas/Demo Levels/Demo Level(Clone)#2");
                game.RunUntilScene(Scenes.Game);
                game.Do("frames 30", "click " + Tutorial + "Tutorial Panel/Confirm", "click Canvas/Hero Formation/Ready", "frames 240",
                    "click " + Tutorial + "Dice Pop-up/Next", "click " + Tutorial + "Dice Pop-up/Ready", "frames 30");

                // Reads the die face from the first object with the dice's name; First throws if
                // none exists.
                var face = UnityEngine.Object.FindObjectsOfType<GameObject>().First(go => go.name == "Action Dice - d4 (Heroes)").GetComponent<ActionDiceScript>().DiceFace;
                // The trigger is active from the start and watches for that face.
                var trigger = new GameObject("Dice Trigger").AddComponent<HeroWasAssignedDiceTrigger>()
                    .Set("activeAtStart", true).Set("_targetDiceFace", face);
                int fired = 0;
                ((UnityEngine.Events.UnityEvent)Inspector.Event(trigger, "OnTrigger")).AddListener(() => fired++);
                // Dragging the die onto Brannoc's card fires the trigger once.
                game.Do("frames 1", "drag " + Die + "#1 Canvas/Unit Cards/Hero Cards/Hero Card - Brannoc", "frames 30");
                Assert.Equal(1, fired);

                // Raising the same event directly for Ysolde with that face leaves the count at
                // one.
                CombatEvents.UnitWasAssignedActionDice((ICombatObject)UnitController.GetUnits().First(unit => unit.Name == "Ysolde"), face);
                Assert.Equal(1, fired);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void WhileTheSelectStepHoldsTheInputAClickOnAnotherHeroOpensNoActionWheel()
        {
            using (var game = AtTheHeroesTurn())
            {
                Assert.False(TutorialController.Instance.ActiveTutorial.AllowInputCascade);
                // While the select step holds the input, right-clicking Brannoc opens no wheel.
                Assert.DoesNotContain("Canvas/Menus/Action Wheel/Items/", game.Do("click right Brannoc", "frames 30", "show"));

                game.Do("click Ysolde", "frames 10");
                // After Ysolde is clicked, her right click opens the wheel with the move item.
                Assert.Contains("Canvas/Menus/Action Wheel/Items/移动", game.Do("click right Ysolde", "frames 30", "show"));
                Assert.Empty(game.Errors);
            }
        }
    }
}
