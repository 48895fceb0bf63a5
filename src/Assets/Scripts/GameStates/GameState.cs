/*
 * Every encounter state gets the three controllers it was built with, a fixed ID, a Start it must
 * supply and an End it may override. Each input and command method is an empty virtual, so a state
 * overrides only the hooks it reacts to, and a call to any other hook does nothing. The states
 * chain into one another: each builds the next state with the same three controllers and passes it
 * to GameController.TransitionToNewGameState.
 */
using SolroRel.Abilities;
using SolroRel.Combat;
using SolroRel.GridSystem;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.GameStates
{
    /// <summary>
    /// The base of the encounter's game states. The <see cref="GameController"/> holds one at a time and hands it the
    /// player's input and commands; a state passes on what it does not handle.
    /// </summary>
    public abstract class GameState : IGameStateInput, IGameStateCommands
    {
        /// <summary>
        /// These are set once in the constructor and never reassigned here. Subclasses reach them
        /// through the read-only properties below, so a state keeps the controllers it was created
        /// with.
        /// </summary>
        private GameController _gameController;
        private DungeonController _dungeonController;
        private UnitController _unitController;

        /// <summary>
        /// Each subclass constructor passes its three arguments through unchanged, so every state
        /// in a chain shares the same controller instances.
        /// </summary>
        public GameState (GameController gameController, DungeonController dungeonController, UnitController unitController)
        {
            _gameController = gameController;
            _dungeonController = dungeonController;
            _unitController = unitController;
        }

        /// <summary>
        /// Each subclass returns one constant GameStateID value here.
        /// </summary>
        public abstract GameStateID ID { get; }
        public GameController GameController { get { return _gameController; } }
        public DungeonController DungeonController { get { return _dungeonController; } }
        public UnitController UnitController { get { return _unitController; } }

        /// <summary>
        /// This lets a caller write if (state) as a null check. The comparison inside is a plain
        /// reference check, because the class defines no equality operator.
        /// </summary>
        public static implicit operator bool (GameState gameState)
        {
            return gameState != null;
        }

        /// <summary>
        /// A subclass does its setup here. EncounterStart and RoundStart always end Start by moving
        /// to the next state, and SetupPhase does so when it finds no dice controller.
        /// </summary>
        public abstract void Start ();

        /// <summary>
        /// This is empty by default. States that create helpers or subscribe to events override it
        /// to release them: HeroFormationSetup ends its formation controller, and
        /// PrimaryActivationPhase unsubscribes and ends its activation controller.
        /// </summary>
        public virtual void End ()
        {

        }

        #region IGameStateInput
        public virtual void MouseOverSquareChanged (ISquareScript squareScript, GridPoint mousePoint) { }
        public virtual void MouseMoved () { }
        public virtual void MousePrimaryPressed () { }
        /// <summary>
        /// The Released hooks carry how long the button was held. Of the states shown, only
        /// PrimaryActivationPhase passes it on, and only for the secondary mouse button.
        /// </summary>
        public virtual void MousePrimaryReleased (float holdTime) { }
        public virtual void MousePrimaryDouble () { }
        public virtual void MouseSecondaryPressed () { }
        public virtual void MouseSecondaryReleased (float holdTime) { }
        public virtual void MouseSecondaryDouble () { }
        public virtual void MouseTertiaryPressed () { }
        public virtual void MouseTertiaryReleased (float holdTime) { }
        public virtual void MouseTertiaryDouble () { }

        public virtual void KeyboardPrimaryCycleNext () { }
        public virtual void KeyboardPrimaryCyclePrev () { }
        public virtual void KeyboardEscape () { }
        public virtual void KeyboardHighlightFloatingUIPressed () { }
        public virtual void KeyboardHighlightFloatingUIReleased () { }
        public virtual void KeyboardOpenUnitActionWheelPressed () { }
        public virtual void KeyboardOpenUnitActionWheelReleased () { }

        public virtual void GamepadConfirmButtonPressed () { }
        public virtual void GamepadCancelButtonPressed () { }
        public virtual void GamepadInfoButtonPressed () { }
        public virtual void GamepadCompareButtonPressed () { }
        public virtual void GamepadStartButtonPressed () { }
        public virtual void GamepadBackButtonPressed () { }

        public virtual void GamepadPrimaryCycleNext () { }
        public virtual void GamepadPrimaryCyclePrev () { }
        public virtual void GamepadSecondaryCycleNext () { }
        public virtual void GamepadSecondaryCyclePrev () { }

        /// <summary>
        /// The nav hooks get both the raw axis and a direction. SetupPhase passes on only the
        /// direction.
        /// </summary>
        public virtual void GamepadPrimaryNav (Vector2 axisInput, NavDir navDir) { }
        public virtual void GamepadSecondaryNav (Vector2 axisInput, NavDir navDir) { }
        public virtual void GamepadTertiaryNav (Vector2 axisInput, NavDir navDir) { }

        public virtual void GamepadPrimaryContextMenuPressed () { }
        public virtual void GamepadPrimaryContextMenuReleased () { }
        public virtual void GamepadSecondaryContextMenuPressed () { }
        public virtual void GamepadSecondaryContextMenuReleased () { }
        #endregion

        #region IGameStateCommands
        /// <summary>
        /// Among the states shown, only PrimaryActivationPhase overrides these commands. In every
        /// other state shown, they are ignored.
        /// </summary>
        public virtual void SetUnitAsActive (IUnitScript unit) { }
        public virtual void MoveToSquare (IUnitScript unit, ISquareScript square, ISquareScript lastSquare) { }
        public virtual void CompleteMove (IUnitScript unit, ISquareScript square) { }
        public virtual void AimAction (IUnitScript unit, IAbilityComponent ability, ISquareScript target) { }
        public virtual void CompleteAimedAction (IUnitScript unit, IAbilityComponent ability, ISquareScript target) { }
        public virtual void SetUnitActivationType (UnitActivationType unitActivationType) { }
        public virtual void SkipCurrentActionStep (IUnitScript unit) { }
        public virtual void SkipMoveAction (IUnitScript unit) { }
        public virtual void SkipAimedAction (IUnitScript unit) { }
        #endregion
    }
}
