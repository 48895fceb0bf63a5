/*
 * Game state entered when an encounter finishes, built with the outcome. On Start, a victory saves
 * hero data and reports the tile as completed. Board information is then cleared. Finally, either
 * the tutorial skip goes straight to the next encounter, or the end-of-encounter popup is shown.
 * End has no work to do.
 */
using SolroRel;
using SolroRel.GridSystem;
using SolroRel.TileObjectives;
using SolroRel.Units;
using UnityEngine;
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using SolroRel.Zones;
using SolroRel.Targeting;
using SolroRel.UI;
using SolroRel.Tutorials;
using SolroRel.UI.Menus;

namespace SolroRel.GameStates
{
    /// <summary>
    /// This game state handles any cleanup that needs to be done after an encounter ends. It will let the adventure
    /// manager know how the encounter ended to propagate the necessary events.
    /// </summary>
    public class EncounterEnd : GameState
    {
        private VictoryState _victoryState;

        public EncounterEnd (GameController gameController, DungeonController dungeonController, UnitController unitController, VictoryState victoryState) :
        base (
            gameController,
            dungeonController,
            unitController)
        {
            _victoryState = victoryState;
        }

        public override GameStateID ID
        {
            get
            {
                return GameStateID.EncounterEnd;
            }
        }

        public override void Start ()
        {
            // A defeat, or the absence of an AdventureManager, skips both the hero-data update and
            // the tile completion.
            if (_victoryState == VictoryState.Victory && AdventureManager.Instance)
            {
                UnitController.UpdateGameHeroData();
                AdventureManager.Instance.TileCompleted();
            }

            BoardInformationDisplay.ClearAll();

            // This branch calls AdventureManager.Instance without checking it, so it needs a
            // manager to exist whenever a tutorial skips this phase.
            if (TutorialController.Instance != null && TutorialController.Instance.SkipEncounterEndPhase)
            {
                AdventureManager.Instance.ContinueToNextEncounter();

                // Returning here means the end-of-encounter popup is never shown during a skipped
                // tutorial phase.
                return;
            }

            GameSceneMenuController.Instance.ShowMenu(GameSceneMenuID.EncounterEndPopup, true);
        }

        public override void End ()
        {

        }
    }
}
