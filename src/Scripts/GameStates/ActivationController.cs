using System.Collections.Generic;
using UnityEngine;
using SolroRel.Abilities;
using SolroRel.Zones;
using SolroRel.Units;
using SolroRel.Combat;
using SolroRel.TurnOrderSystem;
using SolroRel.SFX;
using SolroRel.CameraSystem;
using SolroRel.UI;
using SolroRel.PlayerSettingsData;
using SolroRel.InteractableObjects;
using SolroRel.Tutorials;
using SolroRel.CombatEvent;
using UnitActions = SolroRel.Units.UnitActions;

namespace SolroRel.GameStates
{
    //delegate for unit action event
    public delegate void UnitActionSelected (UnitActions.UnitAction unitAction);
    public delegate void CombatObjectSetActive (ICombatObject combatObject);
    public delegate void CombatObjectSetInactive (ICombatObject combatObject);

    public class ActivationController : IActivationController
    {
        //the instance of this class in this scene (for menu controls to access)
        private static ActivationController _instance = null;

        //PrimaryActivationPhase this instance is used in
        private PrimaryActivationPhase _primaryActivationPhase;

        //the module that controls the action when this unit is active
        private IActionController _activationAction;
        private IUnitScript _activeUnit;

        private bool _newUnitWasSetActive;

        private UnitActivationType _currentActivationType;

        private int _dragDisplayAbilityIndex;
        private int _actionSequenceIndex;
        private bool _actionSequenceInProgress;
        private IAbility _actionSequenceAbility;
        private bool _pendingEndTurnAction;

        private ISquareScript _lastMouseOverSquare;
        private GridPoint _lastMouseOverGridPoint = GridPoint.zero;

        //constructor
        public ActivationController(PrimaryActivationPhase primaryActivationPhase)
        {
            //assign the primary activation phase this instance is controlled by
            this._primaryActivationPhase = primaryActivationPhase;
        }
        
        //-------public variables--------
        public static event UnitActionSelected OnUnitActionSelected;
        public static event CombatObjectSetActive OnCombatObjectSetActive;
        public static event CombatObjectSetInactive OnCombatObjectSetInactive;

        public static ActivationController Instance
        {
            get{ return _instance; }
        }
        public IUnitScript ActiveUnit
        {
            get{ return _activeUnit; }
        }
        public UnitActivationType CurrentActivationType
        {
            get{ return _currentActivationType; }
        }
        private bool ActiveUnitIsNull
        {
            get { return (_activeUnit == null); }
        }
        private bool CombatInProgress
        {
            get { return CombatController.InProgress; }
        }
        public bool ActionSequenceInProgress
        {
            get { return _actionSequenceInProgress; }
        }
        public bool HasPendingActions
        {
            get { return ((_activationAction != null && _activationAction.HasPendingAction) || _pendingEndTurnAction); }
        }
        private bool Dragging
        {
            get { return (_activationAction != null && _activationAction.IsDragging); }
        }
        public bool Aiming
        {
            get { return (_activationAction != null && _activationAction.IsAiming); }
        }
        //-------------------------------

        //public method to bill this object to take control of activation from a Primary Phase
        public void Start()
        {
            _instance = this;
            CombatEvents.OnUnitHasDied += OnUnitHasDied;
            CombatEvents.OnUnitWasRemovedFromGame += OnUnitWasRemovedFromGame;
        }

        //begin ending this controller
        public void End()
        {
            //disable access to this instance
            _instance = null;

            //delegates
            OnUnitActionSelected = null;
            OnCombatObjectSetActive = null;
            OnCombatObjectSetInactive = null;

            //unsubscribe to listening
            CombatEvents.OnUnitHasDied -= OnUnitHasDied;
            CombatEvents.OnUnitWasRemovedFromGame -= OnUnitWasRemovedFromGame;

            //nullify selected squares
            SelectionController.ClearSelection(false);

            //wrap up unit controls
            ClearActiveUnit();

            //make sure movement/ability displays are off of board
            BoardInformationDisplay.ClearAll();
        }

        public void ResetForNewTurn()
        {
            _currentActivationType = UnitActivationType.Move;
            _dragDisplayAbilityIndex = 0;
            ClearActionSequence();
        }

        public void StartNewTurn(int playerIndex)
        {
            //prepare current squad of units
            CycleToNextUnitToSetActve(playerIndex);
        }

        private void OnUnitHasDied(ICombatObject deadObject)
        {
            CheckIfActiveUnitHasBecomeInvalid();
        }
        private void OnUnitWasRemovedFromGame(ICombatObject removedObject)
        {
            CheckIfActiveUnitHasBecomeInvalid();
        }
        private void CheckIfActiveUnitHasBecomeInvalid()
        {
            if (ActiveUnit != null && !ActiveUnit.IsValidTarget)
            {
                UnitCompletedAnAction(_activeUnit);
                ClearActiveUnit();
            }
        }

        public void CombatEnded()
        {
            Debug.Log("Combat has ended.");

            //if active unit is null or dead, then skip checks, kill action, and go straight to next activation (double-check validity/ breaking, ignoring sequence calls)
            if (_activeUnit == null || !_activeUnit.IsValidTarget)
            {
                Debug.Log("CombatEnded, activeUnit is null or dead, so just call primaryActivationPhase.UnitActivationHasEnded(), skipping AttemptToContinueActionSequence");
                _primaryActivationPhase.UnitActivationHasEnded();
                return;
            }

            //keep track of the unit that has completed its combat action to prevent multiple ActionComplete outputs
            _activeUnit.CompletedAbilityAction();
            Debug.Log(string.Format("Active Unit {0} has completed an Ability Action.", ActiveUnit.Name));

            if (CombatController.PendingActionsCount > 0)
            {
                CombatController.RunCombatQueue(AttemptToContinueActionSequence);
            }
            else
            {
                AttemptToContinueActionSequence();
            }
        }

        private void BeginCombat(IUnitScript combatInitiator, IAbilityComponent abilityComponent, ISquareScript targetSquare, List<AreaEffectPoint> damageZone)
        {
            CombatController.AddAbilityAction(combatInitiator, abilityComponent, targetSquare, damageZone, CombatEnded);
        }

        //called to initiate moving action by unit
        private void BeginMoveAction()
        {
            IAbilityComponent actionToBegin = new MoveWalk(ActiveUnit.MovementRange, null, 0);
            CreateNewActivationAction(actionToBegin, _lastMouseOverSquare);
        }

        //called to initiate an action sequence
        private void BeginSequenceAction(IAbility ability)
        {
            //create activation action controller
            IAbilityComponent actionToBegin = ability.GetFirst();
            CreateNewActivationAction(actionToBegin, _lastMouseOverSquare);
        }
        private void ContinueSequenceAction(IAbility ability, int sequenceIndex)
        {
            //create activation action controller
            IAbilityComponent actionToBegin = ability.Get(sequenceIndex);
            CreateNewActivationAction(actionToBegin, _lastMouseOverSquare);
        }

        private void CreateNewActivationAction(IAbilityComponent abilityComponent, ISquareScript initialMouseOverSquare)
        {
            if (_activationAction != null)
            {
                _activationAction.End();
            }
            _activationAction = new ActionController(this);

            _activationAction.Start(abilityComponent, _actionSequenceIndex, _lastMouseOverSquare);
        }
        private void BeginInteractAction()
        {
            if (_activationAction != null)
            {
                _activationAction.End();
            }
            _activationAction = new ActionController(this);

            _activationAction.SwitchToInteractModule();
        }

        //activation action has finished, aimed execution was complete
        public void AimedActionComplete(IAbilityComponent ability, ISquareScript targetSquare, List<AreaEffectPoint> damageZone)
        {
            UnitCompletedAnAction(_activeUnit);

            //keep track of this ability in case we are in middle of action sequence
            if (_actionSequenceAbility == null)
            {
                _actionSequenceAbility = ability.ParentAbility;
            }

            Debug.Log(string.Format("Aimed Action Complete: {0} (of {1}); {2}", ability.ComponentName, ability.AbilityName, _currentActivationType));
            BeginCombat(_activeUnit, ability, targetSquare, damageZone);
        }

        //activation action has finished drag execution
        public void DragActionComplete(IAbilityComponent ability, int distance)
        {
            UnitCompletedAnAction(_activeUnit);

            if (ability != null)
            {
                Debug.Log(string.Format("Drag Action Complete: {0} (of {1}); {2}; {3}", ability.ComponentName, ability.AbilityName, _currentActivationType, distance));
            }
            else
            {
                Debug.Log("Drag Action Complete: (ability component is null)");
            }

            //if the encounter has ended, don't continue action sequences
            if (GameController.Instance.EncounterHasEnded)
            {
                return;
            }

            //if active unit is null or dead, then skip checks, kill action, and go straight to next activation (double-check validity/ breaking, ignoring sequence calls)
            if (_activeUnit == null || !_activeUnit.IsValidTarget)
            {
                Debug.Log("DragActionComplete, activeUnit is null or dead, so just call primaryActivationPhase.UnitActivationHasEnded(), skipping AttemptToContinueActionSequence");
                _primaryActivationPhase.UnitActivationHasEnded();
                return;
            }

            _activeUnit.CompletedMoveAction(distance);

            if (_currentActivationType == UnitActivationType.Move)
            {
                _activeUnit.CompletedMoveActivation();
                AttemptToContinueUnitActivation();
            }
            else
            {
                //keep track of this ability in case we are in middle of action sequence
                if (_actionSequenceAbility == null)
                {
                    _actionSequenceAbility = ability.ParentAbility;
                }

                if (CombatController.PendingActionsCount > 0)
                {
                    CombatController.RunCombatQueue(AttemptToContinueActionSequence);
                }
                else
                {
                    AttemptToContinueActionSequence();
                }
            }
        }

        public void InteractActionComplete()
        {
            UnitCompletedAnAction(_activeUnit);

            Debug.Log(string.Format("Interact Action Complete."));

            AttemptToContinueUnitActivation();
        }
        
        //notify primary activation phase of commit activation and destroy activation action
        private void UnitCompletedAnAction(IUnitScript unit)
        {
            _primaryActivationPhase.CommitActivation(unit);
            KillActivationAction();
        }

        private void KillActivationAction()
        {
            if (_activationAction != null)
            {
                _activationAction.End();
                _activationAction = null;
            }
        }

        private void AttemptToContinueActionSequence()
        {
            //safety checks
            if (_activeUnit == null || !_activeUnit.IsValidTarget)
            {
                Debug.Log("AttemptToContinueActionSequence: active unit is dead! Ending current activation.");
                _primaryActivationPhase.UnitActivationHasEnded();
                return;
            }

            _actionSequenceIndex++;
            _actionSequenceInProgress = true;

            //check if we have a valid sequence to continue, or have reached the end
            if (!CanContinueSequence())
            {
                ActionSequenceComplete();
                return;
            }

            InputController.ResetMouseIndicator();

            //continue execution of current sequence
            ContinueSequenceAction(_actionSequenceAbility, _actionSequenceIndex);
            _primaryActivationPhase.UnitIsContinuingAnActionSequence(_actionSequenceIndex);
        }

        private bool CanContinueSequence()
        {
            if (_actionSequenceAbility == null || _actionSequenceIndex >= _actionSequenceAbility.Length)
            {
                return false;
            }
            return true;
        }

        private void ActionSequenceComplete()
        {
            Debug.Log("Action Sequence Complete");

            //remove action flags (set to activated)
            if (_currentActivationType == UnitActivationType.Action)
            {
                _activeUnit.CompletedActionActivation();
            }
            else
            {
                _activeUnit.CompletedMoveActivation();
            }

            //clean up remaining stuffs
            InputController.Instance.ReleaseMouseOverride();
            ClearActionSequence();
            BoardInformationDisplay.ClearAll();

            //look for next move to take this activation, if any
            AttemptToContinueUnitActivation();
        }

        private void ClearActionSequence()
        {
            _actionSequenceIndex = 0;
            _actionSequenceInProgress = false;
            _actionSequenceAbility = null;
        }

        private void AttemptToContinueUnitActivation()
        {
            //if the encounter has ended, don't continue unit activations
            if (GameController.Instance.EncounterHasEnded)
            {
                return;
            }

            //add a bit of time in case another action is to execute after this
            if (_activeUnit == null || !_activeUnit.HasActionsLeft || !_activeUnit.IsValidTarget)
            {
                CombatController.AddWaitAction(0.33f);
            }
            else
            {
                CombatController.AddWaitAction(0.1f);
            }


            //if we are already processing a combat queue, another call to this method builds upon the end of the current queue
            if (CombatController.PendingActionsCount > 0)
            {
                CombatController.RunCombatQueue(ContinueUnitActivation);
            }
            else
            {
                ContinueUnitActivation();
            }   
        }
        private void ContinueUnitActivation()
        {
            if (_activeUnit == null || !_activeUnit.HasActionsLeft || !_activeUnit.IsValidTarget)
            {
                _primaryActivationPhase.UnitActivationHasEnded();
            }
            else
            {
                if (!ActiveUnit.PerformedActionThisTurn)
                {
                    //unit still has an action to take this turn (do this first since back to back move >> action is more intuitive than reverse)
                    _currentActivationType = UnitActivationType.Action;
                    BeginSequenceAction(_activeUnit.StandardAttack);
                }
                else if (!ActiveUnit.MovedThisTurn)
                {
                    //unit still has a move to take this turn
                    _currentActivationType = UnitActivationType.Move;
                    BeginMoveAction();
                }
                else
                {
                    //unit has activated their move and action without the primary phase removing it
                    Debug.LogError(string.Format("ActivationController.ContinueUnitActivation ERROR! We tried to continue the activation, but unit has no actions left to perform!"));
                }
                _primaryActivationPhase.UnitCompletedAnAction();
            }
        }

        private void PendingEndTurnAction()
        {
            Debug.Log("Pending End Turn Action");
            _pendingEndTurnAction = true;
            BoardInformationDisplay.ClearAll();

            //if the confirmation box is turned on [via PlayerSettings], ask unit to confirm before ending turn
            if (PlayerSettings.ShowActionConfirmation)
            {
                //ask for confirmation/cancelation above highlighted unit
                GameSceneMenuController.Instance.ShowActionConfirmation(_activeUnit.CurrentSquare.WorldPos, new ConfirmAction(ConfirmUnitAction), new CancelAction(CancelUnitAction));
            }
            else
            {
                ConfirmUnitAction();
            }
        }

        private void ConfirmEndTurnAction()
        {
            Debug.Log("Confirm End Turn Action");

            UnitCompletedAnAction(_activeUnit);

            //this ensures we're in a state where doesn't havePendingAction, but has not performed a move or action
            _activeUnit.CompletedMoveActivation();
            _activeUnit.CompletedActionActivation();
            _pendingEndTurnAction = false;

            AttemptToContinueUnitActivation();
        }

        private void CancelEndTurnAction()
        {
            Debug.Log("Cancel End Turn Action");
            _pendingEndTurnAction = false;

            if (!_activeUnit.MovedThisTurn)
            {
                _currentActivationType = UnitActivationType.Move;
                BeginMoveAction();
            }
            else if (!_activeUnit.PerformedActionThisTurn)
            {
                _currentActivationType = UnitActivationType.Action;
                BeginSequenceAction(_activeUnit.StandardAttack);
            }

            if (_activationAction != null)
            {
                _activationAction.UpdateBoardInformationDisplay();
            }
        }

        //called when mouse "over" a square [only called for heroes and currentActive units for now]
        public void AttemptToSetActiveUnit(IUnitScript unit)
        {
            //certain states prevent this method from going further
            // - for example, while a unit is being activated, we don't yet want to reveal other units (also as part of this, we don't want to change units mid-activation)
            if (_primaryActivationPhase.CommitedToActivation)
            {
                return;
            }

            //on no unit found, leave as-is
            if (unit == null)
            {
                return;
            }

            //unit must be of current token type and non-neutral
            if (unit.UnitGroup == null || (unit.UnitGroup.Type != TurnOrder.CurrentTokenType))
            {
                return;
            }

            //if user is over this unit while dragging a unit, don't attempt to reveal [also skip check below so that we don't clear current selection]
            if (_activationAction != null)
            {
                if (_activationAction.IsDragging || _activationAction.IsAiming)
                {
                    return;
                }
            }

            //unit should not have already had a turn this round
            if (unit.HasActivatedThisRound)
            {
                return;
            }

            //player must control this unit
            if (!GameController.Instance.MatchesActivePlayerIndex(unit.Player.PlayerIndex))
            {
                return;
            }

            //only display units of active group (for when playing as the enemy team only)
            if (_primaryActivationPhase && _primaryActivationPhase.ActiveUnitGroup != null && !_primaryActivationPhase.ActiveUnitGroup.HasMember(unit))
            {
                return;
            }

            if (!unit.Active)
            {
                SetNewUnitAsActive(unit);
            }
        }

        private void SetActiveUnit(IUnitScript unit)
        {
            //clear previous active unit first
            ClearActiveUnit();

            _activeUnit = unit;
            _activeUnit.SetToActive();
        }

        private void ClearActiveUnit()
        {
            if (_activeUnit != null)
            {
                _activeUnit.SetToInactive();
                _activeUnit = null;
            }
        }

        private void SetNewUnitAsActive(IUnitScript unit)
        {
            //set new unit token as active
            if (unit == null)
            {
                return;
            }
            SetActiveUnit(unit);

            _currentActivationType = UnitActivationType.Move;
            BeginMoveAction();
            ResetAbilityPreview();
            _newUnitWasSetActive = true;

            //play audio
            if (unit.Allegiance == Allegiance.Heroes)
            {
                AudioController.PlaySoundEffect(SoundEffectID.HeroUnitSelected, _activeUnit.CurrentSquare.WorldPos, 0f);
            }
            else
            {
                AudioController.PlaySoundEffect(SoundEffectID.ConsulUnitSelected, _activeUnit.CurrentSquare.WorldPos, 0f);
            }

            //camera follows active unit
            SimpleCameraControls.SetFollowTarget(_activeUnit.UnitGraphicsTransform, _activeUnit.Allegiance);
            if (InputController.GamepadCursorMode)
            {
                InputController.Instance.MoveCursorToFocusPoint(_activeUnit.GridPoint);
            }
        }

        private void CycleToNextUnitToSetActve(int playerIndex)
        {
            SelectionController.CycleNextUnitToActivate(playerIndex, _primaryActivationPhase.ActiveUnitGroup, false);
            
            //kind of confusing, but this is start of turn, so continue to report that a new unit hasn't become active
            _newUnitWasSetActive = false;
        }
        private void CycleToPrevUnitToSetActve(int playerIndex)
        {
            SelectionController.CyclePrevUnitToActivate(playerIndex, _primaryActivationPhase.ActiveUnitGroup, false);

            //kind of confusing, but this is start of turn, so continue to report that a new unit hasn't become active
            _newUnitWasSetActive = false;
        }

        public void CombatObjectSetActive(ICombatObject combatObject)
        {
            if (OnCombatObjectSetActive != null)
            {
                OnCombatObjectSetActive(combatObject);
            }
        }
        public void CombatObjectSetInactive(ICombatObject combatObject)
        {
            if (OnCombatObjectSetInactive != null)
            {
                OnCombatObjectSetInactive(combatObject);
            }
        }

        //called for user-initiated(from mouse/control inputs) ability button presses
        public void NewUnitActionSelected(UnitActions.UnitAction unitAction)
        {
            if (unitAction == null)
            {
                return;
            }

            Debug.Log(string.Format("Set action {0} on unit {1}", unitAction.Name, _activeUnit.Name));
            HandleUnitAction(unitAction);
        }

        //called to start an action by user
        private void HandleUnitAction(UnitActions.UnitAction unitAction)
        {
            //if we press an action and have an "end turn pending action", confirm the end turn action
            if (unitAction.ActionType == UnitActionType.EndTurn && ActionSequenceInProgress && !ActiveUnitIsNull && !CombatInProgress)
            {
                ConfirmEndTurnAction();
            }

            if (_pendingEndTurnAction && unitAction.ActionType != UnitActionType.EndTurn)
            {
                _pendingEndTurnAction = false;
            }

            if (ActiveUnitIsNull || CombatInProgress || ActionSequenceInProgress || HasPendingActions || Dragging)
            {
                return;
            }

            Debug.Log(string.Format("Attempt to Select new UnitAction: {0} ({1})", unitAction.Name, unitAction.ActionType));

            //check if unit can pay this ability's cost
            if (!UnitCanPayForAction(unitAction.ActionCost))
            {
                return;
            }
        
            //proceed with revealing an action, if there is one to reveal
            switch (unitAction.ActionType)
            {
                case UnitActionType.AbilityAction: SetAbilityAction(unitAction as UnitActions.UnitAbilityAction); break;
                case UnitActionType.Move: SetMoveAction(unitAction as UnitActions.UnitMoveAction); break;
                case UnitActionType.EndTurn: SetEndTurnAction(unitAction as UnitActions.UnitEndTurnAction); break;
                case UnitActionType.Interact: SetInteractAction(unitAction as UnitActions.UnitInteractAction); break;
                default: Debug.LogWarning(string.Format("Warning! Unit Action of type {0} was not handled!", unitAction.ActionType)); break;
            }

            //let the game scene menu know a unit action was selected
            if (OnUnitActionSelected != null)
            {
                OnUnitActionSelected(unitAction);
            }
        }

        private void SetAbilityAction(UnitActions.UnitAbilityAction unitAbilityAction)
        {
            _currentActivationType = UnitActivationType.Action;
            //reveal the ability sequence
            BeginSequenceAction(unitAbilityAction.Ability);
        }

        //sets an action that is a move
        private void SetMoveAction(UnitActions.UnitMoveAction unitMoveAction)
        {
            _currentActivationType = UnitActivationType.Move;

            //reveal the move plan
            BeginMoveAction();

            ResetAbilityPreview();
        }

        private void SetEndTurnAction(UnitActions.UnitEndTurnAction unitEndTurnAction)
        {
            _currentActivationType = UnitActivationType.None;
            EndTurnSelected();
        }

        private void SetInteractAction(UnitActions.UnitInteractAction unitInteractAction)
        {
            _currentActivationType = UnitActivationType.Action;
            BeginInteractAction();
        }

        private bool UnitCanPayForAction(ActionCost actionCost)
        {
            //check if unit can pay this ability's cost
            switch (actionCost)
            {
                case ActionCost.ConsumesAction: return (!ActiveUnit.PerformedActionThisTurn);
                case ActionCost.ConsumesMove: return (!ActiveUnit.MovedThisTurn);
                case ActionCost.ConsumesRemaining: return true;
                case ActionCost.None: return true;
            }
            return true;
        }

        public void CanceledInteractAction()
        {
            if (!_activeUnit.MovedThisTurn)
            {
                _currentActivationType = UnitActivationType.Move;
                BeginMoveAction();
            }
            else if (!_activeUnit.PerformedActionThisTurn)
            {
                _currentActivationType = UnitActivationType.Action;
                BeginSequenceAction(_activeUnit.StandardAttack);
            }
        }

        private void CheckIfWeWantToSwitchToInteractAction()
        {
            if (_activationAction != null && _activationAction.ModuleID != ActionModuleID.Interact && ObjectInteractionHandler.HasAnyInteractableObjects && _activeUnit != null)
            {
                InteractableObjectScript focusedObject = ObjectInteractionHandler.GetInteractableObjectAt(_lastMouseOverGridPoint);
                List<InteractableObjectScript> objectsInRange = ObjectInteractionHandler.GetObjectsInRange(_activeUnit.GridPoint);

                if (focusedObject != null && objectsInRange.Contains(focusedObject))
                {
                    NewUnitActionSelected(new UnitActions.UnitInteractAction(ActionCost.ConsumesAction));
                    _activationAction.MouseEnteredNewSquare(_lastMouseOverSquare, _lastMouseOverGridPoint);
                    return;
                }
            }
        }

        //let ActionController know of new DragDisplayAction
        private void SetDragDisplayActionType()
        {
            Debug.Log(string.Format("Set Drag Display Ability Index: {0}", _dragDisplayAbilityIndex));

            if (_activationAction != null)
            {
                _activationAction.SetDragDisplayAction(_dragDisplayAbilityIndex);
            }
        }

        private void CycleDragDisplayAction()
        {
            if (ActiveUnit == null)
            {
                return;
            }
            _dragDisplayAbilityIndex = GetNextDragAbilityIndex();
            SetDragDisplayActionType();
        }

        private int GetNextDragAbilityIndex()
        {
            //for toggling through abilities
            int abilityIndex = _dragDisplayAbilityIndex;
            List<IAbility> abilities = _activeUnit.GetActiveAbilities(AbilityTriggerType.OnCast);
            for (int checks = abilities.Count; checks > 0; checks--)
            {
                //try next ability
                abilityIndex++;
                if (abilityIndex >= abilities.Count)
                {
                    abilityIndex = 0;
                }

                //check if new ability is usable
                if (abilities[abilityIndex].IsCastable(_activeUnit.AssignedDice))
                {
                    return abilityIndex;
                }
            }
            return 0;
        }

        //called when "display ability/move options" have been canceled, or when active unit becomes unselected
        private void ResetAbilityPreview()
        {
            _dragDisplayAbilityIndex = GetStandardAttackIndex();
            SetDragDisplayActionType();
        }

        private int GetStandardAttackIndex()
        {
            if (_activeUnit == null)
            {
                return 0;
            }
            List<IAbility> abilities = _activeUnit.GetActiveAbilities(AbilityTriggerType.OnCast);
            if (abilities.Contains(_activeUnit.StandardAttack))
            {
                return abilities.IndexOf(_activeUnit.StandardAttack);
            }
            return 0;
        }

        //public methods

        //called for force-clearing controller state
        public void ClearAll()
        {
            InputController.ResetMouseIndicator();
            BoardInformationDisplay.ClearAll();
            ClearActiveUnit();
            SelectionController.ClearSelection(false);
            InputController.SetMouseIndicatorToNormal();
        }

        public void MouseEnteredNewSquare(ISquareScript mouseOverSquare, GridPoint mousePoint)
        {
            _lastMouseOverSquare = mouseOverSquare;
            _lastMouseOverGridPoint = mousePoint;

            if (CombatInProgress)
            {
                return;
            }
            if (_activationAction == null)
            {
                return;
            }
            if (_activationAction.HasPendingAction || _pendingEndTurnAction)
            {
                return;
            }
            _activationAction.MouseEnteredNewSquare(mouseOverSquare, mousePoint);
        }

        public void MousePrimaryReleased()
        {
            if (CombatInProgress)
            {
                return;
            }
            if (_pendingEndTurnAction)
            {
                return;
            }
            if (_activationAction != null && _activationAction.HasPendingAction || _pendingEndTurnAction)
            {
                return;
            }

            if (_newUnitWasSetActive)
            {
                _newUnitWasSetActive = false;
                return;
            }

            //we are over UI, so skip action processing for mouse clicked on world units, squares, or whatever
            if (!InputController.GamepadCursorMode && InputController.IsPointerOverUI)
            {
                return;
            }
            if (_activationAction != null)
            {
                _activationAction.ReleasedClickOverSquare(_lastMouseOverSquare);
            }
        }

        public void MousePrimaryPressed()
        {
            if (CombatInProgress)
            {
                return;
            }
            if (_pendingEndTurnAction)
            {
                return;
            }
            if ((_activationAction != null && _activationAction.HasPendingAction) || _pendingEndTurnAction)
            {
                return;
            }

            if (_newUnitWasSetActive)
            {
                _newUnitWasSetActive = false;
            }
            
            CheckIfWeWantToSwitchToInteractAction();

            //we are over UI, so skip action processing for mouse clicked on world units, squares, or whatever
            if (!InputController.GamepadCursorMode && InputController.IsPointerOverUI)
            {
                return;
            }

            if (_activationAction != null)
            {
                //If using the drag select, start the drag
                _activationAction.MainInputPressedOverSquare(_lastMouseOverSquare);
            }
        }

        public void MousePrimaryDoubleClick()
        {
            //primarily used to double-click to confirm an action
            if (_pendingEndTurnAction)
            {
                ConfirmUnitAction();
            }
            else if (_activationAction != null)
            {
                _activationAction.MousePrimaryDouble();
            }
        }

        public void MouseSecondaryPressed()
        {
            //first, check if we should cancel out of an action sequence, or bring up the move wheel

            //do not show move-wheel when combat is in progress, plans are being revealed, or actions are pending confirmation
            if (CombatController.InProgress || HasPendingActions || ActionController.IsDraggingActiveUnit)
            {
                return;
            }

            //disabled during tutorial
            if (TutorialController.Instance && TutorialController.Instance.ActiveTutorial && !TutorialController.Instance.ActiveTutorial.AllowUnitActionWheel)
            {
                return;
            }

            if (!GameSceneMenuController.AMenuIsActive && _lastMouseOverSquare != null && _activeUnit != null && _activeUnit.Allegiance == Allegiance.Heroes && _lastMouseOverSquare == _activeUnit.CurrentSquare)
            {
                GameSceneMenuController.Instance.ShowActionWheelForUnit(this);
            }
        }

        public void MouseSecondaryReleased(float holdTime)
        {
            //if we've held the right mouse button for too long, ignore (this is to prevent accidental menu overrides while pressing right mouse quickly)
            if (holdTime > 0.16f)
            {
                return;
            }

            if (_activationAction != null)
            {
                _activationAction.CancelPendingActionsOrDrag();
            }
        }

        public void ConfirmUnitAction()
        {
            if (CombatInProgress || (!HasPendingActions && !Aiming && !Dragging) || ActiveUnitIsNull)
            {
                return;
            }
            if (_pendingEndTurnAction)
            {
                ConfirmEndTurnAction();
            }
            else if (_activationAction != null && HasPendingActions)
            {
                _activationAction.ConfirmActions();
            }
        }
        public void CancelUnitAction()
        {
            if (CombatInProgress || ActiveUnitIsNull)
            {
                return;
            }
            if (_pendingEndTurnAction)
            {
                CancelEndTurnAction();
            }
            else if (_activationAction != null)
            {
                _activationAction.CancelPendingActionsOrDrag();
            }
            if (InputController.GamepadCursorMode && _activeUnit != null)
            {
                SimpleCameraControls.SetFollowTarget(_activeUnit.transform, _activeUnit.Allegiance);
                InputController.Instance.MoveCursorToFocusPoint(_activeUnit.CurrentSquare.GridPoint);
            }
        }

        private void EndTurnSelected()
        {
            //EndTurn action box selected, reset activation plans
            _currentActivationType = UnitActivationType.None;
            KillActivationAction();

            BoardInformationDisplay.ClearAll();
            PendingEndTurnAction();
        }

        public void CycleNext()
        {
            //if no unit is selected or one has been but we are not activated on it yet
            if (ActiveUnitIsNull || (!_primaryActivationPhase.CommitedToActivation && !HasPendingActions && !Dragging && !Aiming))
            {
                CycleToNextUnitToSetActve(TurnOrder.CurrentPlayerIndex);
            }
            else if (!ActiveUnitIsNull && !HasPendingActions && Dragging)
            {
                CycleDragDisplayAction();
            }
        }
        public void CyclePrev()
        {
            //if no unit is selected or one has been but we are not activated on it yet
            if (ActiveUnitIsNull || (!_primaryActivationPhase.CommitedToActivation && !HasPendingActions && !Dragging && !Aiming))
            {
                CycleToPrevUnitToSetActve(TurnOrder.CurrentPlayerIndex);
            }
        }

        public void EscapePressed()
        {
            //do not allow pressing escape [to initiate a certain action/ prompt] while combat is in progress
            if (CombatInProgress)
            {
                return;
            }
            if (_pendingEndTurnAction)
            {
                return;
            }
            if (ActiveUnitIsNull)
            {
                return;
            }

            if (_activationAction != null && (_activationAction.HasPendingAction || _activationAction.IsDragging))
            {
                CancelUnitAction();
            }
            else if (!_pendingEndTurnAction)
            {
                PendingEndTurnAction();
            }
        }

        public void GamepadConfirmButtonPressed()
        {
            //do not allow pressing confirm [to initiate a certain action/ prompt] while combat is in progress
            if (CombatInProgress)
            {
                return;
            }

            if (HasPendingActions)
            {
                ConfirmUnitAction();
                return;
            }

            //if new unit was recently selected, prevent gamepad input from being processed
            if (_newUnitWasSetActive)
            {
                _newUnitWasSetActive = false;
                return;
            }

            if (_activationAction != null)
            {
                _activationAction.GamepadConfirm(_lastMouseOverSquare);
            }
        }

        public void GamepadCancelButtonPressed()
        {
            //do not allow pressing cancel [to initiate a certain action/ prompt] while combat is in progress
            if (CombatInProgress)
            {
                return;
            }

            CancelUnitAction();
        }

        public static void ConsumableActionFinished()
        {
            if (_instance != null && _instance._activationAction != null)
            {
                //use consumable to restore action sequence board display
                _instance._activationAction.UpdateBoardInformationDisplay();
            }
        }

        //command methods
        public void SetUnitAsActiveCommand(IUnitScript unit)
        {
            SetNewUnitAsActive(unit);
            _newUnitWasSetActive = false;
        }
        public void MoveToSquareCommand(ISquareScript targetSquare, ISquareScript lastSquare)
        {
            _activationAction.MoveToSquare(targetSquare, lastSquare);
        }
        public void CompleteMoveCommand(ISquareScript endSquare)
        {
            _activationAction.CompleteMove(endSquare);
        }
        public void AimActionCommand(IAbilityComponent ability, ISquareScript target)
        {
            _activationAction.AimAction(ability, target);
        }
        public void CompleteAimedActionCommand(IAbilityComponent ability, ISquareScript target)
        {
            _activationAction.CompleteAimedAction(ability, target);
        }

        //for replays
        public void SetUnitActivationType(UnitActivationType unitActivationType)
        {
            _currentActivationType = unitActivationType;
        }

        //skip the current activation action step
        public void SkipCurrentActionStep(IUnitScript unit)
        {
            UnitCompletedAnAction(unit);

            //look for next move to take this activation, if any
            AttemptToContinueActionSequence();
        }

        //skip a move this activation
        public void SkipMoveCommand(IUnitScript unit)
        {
            UnitCompletedAnAction(unit);
            unit.CompletedMoveActivation();

            //look for next move to take this activation, if any
            AttemptToContinueUnitActivation();
        }
        //skip an action this activation
        public void SkipActionCommand(IUnitScript unit)
        {
            UnitCompletedAnAction(unit);
            unit.CompletedActionActivation();

            //look for next move to take this activation, if any
            AttemptToContinueUnitActivation();
        }
    }
}
