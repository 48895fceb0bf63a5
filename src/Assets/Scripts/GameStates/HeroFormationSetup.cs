/*
 * Collects the grid positions of the loaded tile's hero tokens as the starting zone. It then puts
 * a new HeroFormationController on a fresh GameObject and hands it this state and that zone. Mouse
 * and gamepad input go straight to the controller. ConfirmHeroFormation moves the encounter on to
 * RoundStart, and End tells the controller to end.
 */
using System.Linq;
using SolroRel.HeroFormation;
using SolroRel.GridSystem;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.GameStates
{
    /// <summary>
    /// Before the first round the player may rearrange the heroes on the squares of the tile's hero tokens.
    /// </summary>
    public class HeroFormationSetup : GameState
    {
        /// <summary>
        /// This is created in Start. End and every input override use it, so they rely on Start
        /// having run first.
        /// </summary>
        private HeroFormationController _heroFormationController;

        public HeroFormationSetup (GameController gameController, DungeonController dungeonController, UnitController unitController) :
        base (
            gameController,
            dungeonController,
            unitController)
        {
        }

        public override GameStateID ID
        {
            get
            {
                return GameStateID.HeroFormationSetup;
            }
        }

        public override void Start ()
        {
            // Select keeps the order of the tokens. For example, tokens at (2,3) and (4,3) give a
            // two-point zone, and a tile with no hero tokens gives an empty array.
            GridPoint[] validStartingZone = GameController.LoadedTileData.EncounterData.HeroTokens.Select(token => token.GridPos).ToArray();

            _heroFormationController = new GameObject("Hero Formation Controller").AddComponent<HeroFormationController>();
            _heroFormationController.Setup(this, validStartingZone);
        }

        /// <summary>
        /// This is public and nothing in this class calls it. It only starts the transition; the
        /// formation controller is shut down by End.
        /// </summary>
        public void ConfirmHeroFormation ()
        {
            GameController.TransitionToNewGameState(new RoundStart(GameController, DungeonController, UnitController));
        }

        public override void End ()
        {
            _heroFormationController.End();
        }

        public override void MouseOverSquareChanged (ISquareScript squareScript, GridPoint mousePoint)
        {
            _heroFormationController.MouseEnteredNewSquare(squareScript);
        }

        public override void MousePrimaryPressed ()
        {
            _heroFormationController.MousePrimaryPressed();
        }

        public override void MousePrimaryReleased (float holdTime)
        {
            // The hold time is dropped; the formation controller takes no argument on release.
            _heroFormationController.MousePrimaryReleased();
        }

        public override void GamepadConfirmButtonPressed ()
        {
            _heroFormationController.GamepadConfirmPressed();
        }

        public override void GamepadCancelButtonPressed ()
        {
            _heroFormationController.GamepadCancelPressed();
        }
    }
}
