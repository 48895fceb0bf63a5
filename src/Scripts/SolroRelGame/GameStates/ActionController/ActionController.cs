/*
 * Routes input for the current ability to one interchangeable module (drag, aim or interact) and
 * keeps the ability, its sequence index and the last hovered square so that any newly built module
 * gets the same context. Start picks the first module from the ability type and registers this
 * controller in a static field, which lets the static properties report dragging or aiming without
 * a reference; End clears that field and the module. Most input methods pass straight to the
 * current module. The move and aim methods first replace a missing or opposite-kind module. Input
 * calls belong between Start and End, since they use the module that Start or a switch created.
 */
using UnityEngine;

using SolroRel.Abilities;
using SolroRel.GameStates.ActionModules;

namespace SolroRel.GameStates
{
    public class ActionController : IActionController
    {
        /// <summary>
        /// Holds the controller that most recently ran Start, until End. A second Start before End
        /// replaces it after logging a warning, so only one controller is tracked at a time.
        /// </summary>
        private static ActionController _instance = null;

        protected IActivationController activationController;

        protected ActionControllerModule module;

        /// <summary>
        /// Together with abilitySequenceIndex, this is passed unchanged into each module's Setup,
        /// so switching modules mid-turn keeps the same ability.
        /// </summary>
        protected IAbilityComponent currentAbility;
        protected int abilitySequenceIndex;

        /// <summary>
        /// Updated on every MouseEnteredNewSquare, so a module created later, for example by
        /// MoveToSquare switching away from aim, starts from the square under the pointer.
        /// </summary>
        protected ISquareScript lastMouseOverSquare;

        public ActionController(ActivationController activationController)
        {
            this.activationController = activationController;
        }

        /// <summary>
        /// Reports None while no module exists, such as after End or ClearModule.
        /// </summary>
        public ActionModuleID ModuleID { get { return module != null ? module.ID : ActionModuleID.None; } }

        public bool IsDragging
        {
            get
            {
                return (module != null) ? module.IsDragging : false;
            }
        }

        /// <summary>
        /// Reads whichever controller Start registered. It returns false between End and the next
        /// Start.
        /// </summary>
        public static bool IsDraggingActiveUnit
        {
            get
            {
                return (_instance != null) ? _instance.IsDragging : false;
            }
        }

        public bool IsAiming
        {
            get
            {
                return (module != null) ? module.IsAiming : false;
            }
        }

        public static bool ActiveUnitIsAiming
        {
            get
            {
                return (_instance != null) ? _instance.IsAiming : false;
            }
        }

        public bool HasPendingAction
        {
            get
            {
                return (module != null) ? module.HasPendingAction : false;
            }
        }

        /// <summary>
        /// The fields are assigned before the switch because Setup reads them. A MovementWalk
        /// ability starts in the drag module, and every other type starts in the aim module.
        /// </summary>
        public virtual void Start(IAbilityComponent currentAbility, int abilitySequenceIndex, ISquareScript mouseOverSquare)
        {
            if (_instance != null)
            {
                Debug.LogWarning("Warning! ActionController setting new instance, but current instance isn't null!");
            }

            _instance = this;

            this.currentAbility = currentAbility;
            this.abilitySequenceIndex = abilitySequenceIndex;
            lastMouseOverSquare = mouseOverSquare;

            if (currentAbility.Type == AbilityType.MovementWalk)
            {
                SwitchToDragModule();
            }
            else
            {
                SwitchToAimModule();
            }
        }

        /// <summary>
        /// The static field is cleared first so the static properties read false at once. The
        /// module's Clear still runs last.
        /// </summary>
        public void End()
        {
            _instance = null;

            currentAbility = null;
            abilitySequenceIndex = 0;
            lastMouseOverSquare = null;

            ClearModule();
        }

        public void SwitchToDragModule()
        {
            // The old module's Clear runs before its replacement is built, and each switch creates
            // a fresh module instead of reusing one.
            ClearModule();
            module = new DragModule(activationController);
            module.Setup(currentAbility, abilitySequenceIndex, lastMouseOverSquare);
        }

        public void SwitchToAimModule()
        {
            ClearModule();
            module = new AimModule(activationController);
            module.Setup(currentAbility, abilitySequenceIndex, lastMouseOverSquare);
        }

        public void SwitchToInteractModule()
        {
            ClearModule();
            module = new InteractModule(activationController);
            module.Setup(currentAbility, abilitySequenceIndex, lastMouseOverSquare);
        }

        /// <summary>
        /// If there is no module, this only leaves the reference null.
        /// </summary>
        public void ClearModule()
        {
            if (module != null)
            {
                module.Clear();
            }
            module = null;
        }

        public void MouseEnteredNewSquare(ISquareScript mouseOverSquare, GridPoint mousePoint)
        {
            // The square is stored before forwarding so that a later module switch receives it.
            lastMouseOverSquare = mouseOverSquare;
            module.MouseEnteredNewSquare(mouseOverSquare, mousePoint);
        }

        public void ReleasedClickOverSquare(ISquareScript squareScript)
        {
            module.ReleasedClickOverSquare(squareScript);
        }

        public void MainInputPressedOverSquare(ISquareScript squareScript)
        {
            module.MainInputPressedOverSquare(squareScript);
        }

        public void MousePrimaryDouble()
        {
            module.MousePrimaryDouble();
        }

        public void ConfirmActions()
        {
            module.ConfirmActions();
        }

        public void CancelActions()
        {
            module.CancelActions();
        }

        public void CancelPendingActionsOrDrag()
        {
            module.CancelPendingActionsOrDrag();
        }

        public void GamepadConfirm(ISquareScript squareScript)
        {
            module.GamepadConfirm(squareScript);
        }

        public void MoveToSquare(ISquareScript targetSquare, ISquareScript lastSquare)
        {
            // Example: with the aim module active, a move request builds a drag module and hands
            // it the move. An InteractModule is neither null nor AimModule, so it keeps the call.
            if (module == null || module is AimModule)
            {
                SwitchToDragModule();
            }

            module.MoveToSquare(targetSquare, lastSquare);
        }

        public void CompleteMove(ISquareScript endSquare)
        {
            if (module == null || module is AimModule)
            {
                SwitchToDragModule();
            }

            module.CompleteMove(endSquare);
        }

        public void AimAction(IAbilityComponent ability, ISquareScript target)
        {
            // This mirrors the move methods. Only a missing module or a DragModule is replaced,
            // and an InteractModule receives the aim call as is.
            if (module == null || module is DragModule)
            {
                SwitchToAimModule();
            }

            module.AimAction(ability, target);
        }

        public void CompleteAimedAction(IAbilityComponent ability, ISquareScript target)
        {
            if (module == null || module is DragModule)
            {
                SwitchToAimModule();
            }

            module.CompleteAimedAction(ability, target);
        }

        public void UpdateBoardInformationDisplay()
        {
            module.UpdateBoardInformationDisplay();
        }

        public void SetDragDisplayAction(int dragDisplayAbilityIndex)
        {
            module.SetDragDisplayAction(dragDisplayAbilityIndex);
        }
    }
}
