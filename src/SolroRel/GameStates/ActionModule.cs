/*
 * Controller for one action sequence. Start takes the current ability, its index in the ability
 * sequence and the hovered square, and End closes the sequence. In between, one of three modules
 * (drag, aim or interact) handles square hover, clicks, confirm and cancel. Drag movement goes
 * through MoveToSquare then CompleteMove, and aimed abilities go through AimAction then
 * CompleteAimedAction.
 */
using SolroRel;
using SolroRel.GridSystem;

namespace SolroRel.GameStates
{
    /// <summary>
    /// ModuleID reports which module is current; None, the zero value, is also the enum's default.
    /// </summary>
    public enum ActionModuleID : int
    {
        None = 0,

        Drag = 1,
        Aim = 2,
        Interact = 3
    }

    public interface IActionController
    {
        ActionModuleID ModuleID { get; }
        bool IsDragging { get; }
        bool IsAiming { get; }
        bool HasPendingAction { get; }

        void Start(Abilities.IAbilityComponent currentAbility, int abilitySequenceIndex, ISquareScript mouseOverSquare); //Called when an action sequence is started.
        void End(); //Called when an action sequence is ended.

        void SwitchToDragModule();
        void SwitchToAimModule();
        void SwitchToInteractModule();
        void ClearModule();
        void MouseEnteredNewSquare(ISquareScript mouseOverSquare, GridPoint mousePoint);
        void ReleasedClickOverSquare(ISquareScript squareScript);
        void MainInputPressedOverSquare(ISquareScript squareScript);

        void MousePrimaryDouble();
        void ConfirmActions();
        void CancelActions();
        void CancelPendingActionsOrDrag();
        void GamepadConfirm(ISquareScript squareScript);

        void MoveToSquare(ISquareScript targetSquare, ISquareScript lastSquare);
        void CompleteMove(ISquareScript endSquare);

        void AimAction(Abilities.IAbilityComponent ability, ISquareScript target);
        void CompleteAimedAction(Abilities.IAbilityComponent ability, ISquareScript target);

        void UpdateBoardInformationDisplay();

        void SetDragDisplayAction(int dragDisplayAbilityIndex);
    }
}
