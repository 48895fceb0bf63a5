/*
 * Drives one AI unit's turn as a small state machine on a component that destroys itself when the
 * turn ends. The flow runs ChoosingUnit, then ChoosingAbility after a 0.2 second coroutine delay,
 * then MoveOrAction, ChoosingAgentAction and PerformingAction, each handler moving straight on to
 * the next. The handlers share the chosen unit, its agent, the ability, the sequence index, the
 * target lists and the in-range status, so each step depends on the one before it. After an action
 * is carried out, outside code resumes the flow through ContinueActivation, ContinueActionSequence
 * or EndActivation. End skips any move or aimed action the unit has not used, then removes the
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using SolroRel.Abilities;
using SolroRel.Factions;
using SolroRel.GameStates;
using SolroRel.Targeting;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.AI
{
    public class AIUnitActivation : AIActivationHandler
    {
        /// <summary>
        /// The stages of one activation. Each handler stores its own stage in state before doing
        /// its work, and TransitionToState compares against that value.
        /// </summary>
        private enum UnitActivationState
        {
            Start,
            ChoosingUnit,
            ChoosingAbility,
            MoveOrAction,
            ChoosingAgentAction,
            PerformingAction,
            End
        }

        private AIAgent _agent;
        private UnitScript _unit;
        private UnitActivationType _activationType;
        private List<ITargetable> _enemyTargets = new List<ITargetable>();
        private List<ITargetable> _allyTargets = new List<ITargetable>();

        private IAgentAction _agentAction;
        private IAbility _ability;
        /// <summary>
        /// Index of the current component inside _ability. It is read through _ability.Get and
        /// starts at 0, which is the ability's first component.
        /// </summary>
        private int _actionSequenceIndex;
        private TargetInRangeStatus _inRangeStatus;

        /// <summary>
        /// Starts at Start, the enum default, so the first move to ChoosingUnit is not blocked by
        /// the same-state guard.
        /// </summary>
        private UnitActivationState state;

        public override ICombatObject HandlerTarget { get { return _unit; } }

        void Awake()
        {
            // Turns off Unity's OnGUI layout pass for this component.
            useGUILayout = false;
        }

        public override void StartActivation(PrimaryActivationPhase gameState)
        {
            this.gameState = gameState;

            TransitionToState(UnitActivationState.ChoosingUnit);
        }

        private void TransitionToState(UnitActivationState newState)
        {
            // A request for the current stage is ignored, so each handler must set state itself
            // for the guard to work.
            if (newState == state)
                return;

            switch (newState)
            {
                case UnitActivationState.Start:
                    break;
                case UnitActivationState.ChoosingUnit:
                    ChooseUnit();
                    break;
                case UnitActivationState.ChoosingAbility:
                    ChooseAbility();
                    break;
                case UnitActivationState.MoveOrAction:
                    ChooseMoveOrAction();
                    break;
                case UnitActivationState.ChoosingAgentAction:
                    ChooseAgentAction();
                    break;
                case UnitActivationState.PerformingAction:
                    PerformingAction();
                    break;
                case UnitActivationState.End:
                    End();
                    break;
                default:
                    Debug.LogWarning(string.Format("TransitionToState ERROR! {0} state not found!", newState.ToString()));
                    break;
            }
        }

        /// <summary>
        /// Coroutine version for delayed steps, started with StartCoroutine. The guard runs before
        /// the wait, so it checks the stage at start time, not the stage when the wait ends.
        /// </summary>
        IEnumerator TransitionToState(UnitActivationState newState, float delay)
        {
            if (newState == state)
                yield break;

            // With a zero or negative delay the switch runs on the first step, without waiting a
            // frame.
            if (delay > 0)
                yield return new WaitForSeconds(delay);

            switch (newState)
            {
                case UnitActivationState.Start:
                    break;
                case UnitActivationState.ChoosingUnit:
                    ChooseUnit();
                    break;
                case UnitActivationState.ChoosingAbility:
                    ChooseAbility();
                    break;
                case UnitActivationState.MoveOrAction:
                    ChooseMoveOrAction();
                    break;
                case UnitActivationState.ChoosingAgentAction:
                    ChooseAgentAction();
                    break;
                case UnitActivationState.PerformingAction:
                    PerformingAction();
                    break;
                case UnitActivationState.End:
                    End();
                    break;
                default:
                    Debug.LogWarning(string.Format("TransitionToState ERROR! {0} state not found!", newState.ToString()));
                    break;
            }
        }

        private void ChooseUnit()
        {
            state = UnitActivationState.ChoosingUnit;

            Debug.Log("AI: Choose Unit To Activate...");

            // The `as` cast gives null when the next combat object is not a UnitScript, and that
            // case ends the activation below.
            _unit = TurnOrder.Instance.GetNextCombatObjectToActivate() as UnitScript;
            if (_unit != null)
                _agent = _unit.GetComponent<AIAgent>();

            if (_unit == null || _agent == null)
            {
                Debug.LogWarning(string.Format("Warning! AI Choose Unit was null! (unit - {0}) (agent - {1})", _unit == null ? "null" : _unit.Name, _agent == null ? "null" : _agent.name));
                TransitionToState(UnitActivationState.End);
                return;
            }

            Debug.Log(string.Format("AI Choose Unit ({0})", _unit.Name));

            GameController.Instance.GameStateCommands.SetUnitAsActive(_unit);
            (new AIAgentGoals()).UpdateAgentGoals(_agent);

            StartCoroutine(TransitionToState(UnitActivationState.ChoosingAbility, 0.2f));
        }

        private void ChooseAbility()
        {
            state = UnitActivationState.ChoosingAbility;

            _ability = (new AIChooseAbility()).ChooseUnitAbility(_unit, _agent.Goal);

            Debug.Log(string.Format("AI Choose Ability ({0})", _ability.Name));

            TransitionToState(UnitActivationState.MoveOrAction);
        }

        private void ChooseMoveOrAction()
        {
            state = UnitActivationState.MoveOrAction;

            UpdateTargetLists();

            var aiMoveOrAct = new AIMoveOrAction();
            // The target lists and in-range status are refreshed first, then passed in with the
            // current ability component.
            _activationType = aiMoveOrAct.ChooseActivationType(_unit, _ability.Get(_actionSequenceIndex), _enemyTargets, _inRangeStatus);

            Debug.Log(string.Format("AI Move or Action ({0})", _activationType.ToString()));

            // None means nothing is worth doing, so the activation ends without issuing any
            // action.
            if (_activationType == UnitActivationType.None)
            {
                TransitionToState(UnitActivationState.End);
            }
            else
            {
                GameController.Instance.GameStateCommands.SetUnitActivationType(_activationType);
                TransitionToState(UnitActivationState.ChoosingAgentAction);
            }
        }

        private void ChooseAgentAction()
        {
            state = UnitActivationState.ChoosingAgentAction;

            _agentAction = AIController.ChooseAgentAction(_unit, _ability.Get(_actionSequenceIndex), _agent.Goal, _activationType, _inRangeStatus);

            // A null action is only logged here. PerformingAction then handles it by skipping the
            // current action step.
            if (_agentAction == null)
            {
                Debug.LogWarning(string.Format("AI Choose Action: Could not choose action for Ability Component {0} ({1}); Goal Type {2}, Unit Activation Type {3}",
                    _ability.Get(_actionSequenceIndex).ComponentName, _ability.Get(_actionSequenceIndex).Type, _agent.Goal.Type, _activationType));
            }
            else
            {
                Debug.Log(string.Format("AI Choose Action: Agent Action {0}; Ability Component Type {1}; Goal Type {2}", _agentAction.ActionType, _ability.Get(_actionSequenceIndex).Type, _agentAction.GoalType));
            }

            TransitionToState(UnitActivationState.PerformingAction);
        }

        private void PerformingAction()
        {
            state = UnitActivationState.PerformingAction;

            Debug.Log(string.Format("AI Performing Action {0}...", _activationType.ToString()));

            if (_agentAction == null)
            {
                SkipCurrentActionStep();
                Debug.LogWarning(string.Format("Performing Action: Warning! Agent Action is null!"));
                return;
            }

            // At the first component, when the primary target is not in range, the AI may switch
            // to an ability that can reach an enemy. The agent action and in-range status still
            // come from the earlier ability.
            if (_inRangeStatus != TargetInRangeStatus.PrimaryTargetInRange && _actionSequenceIndex == 0)
            {
                var agentNewAbility = (new AIChooseAbility()).ChooseInRangeAbility(_unit, _agent.Goal, _enemyTargets);
                if (agentNewAbility != null && agentNewAbility != _ability)
                {
                    _ability = agentNewAbility;
                }
            }

            var abilityComponent = _ability.Get(_actionSequenceIndex);

            // A move activation or a walking component takes the move path. Everything else is
            // treated as an aimed action.
            if (_activationType == UnitActivationType.Move 
                || abilityComponent.Type == Abilities.AbilityType.MovementWalk)
            {
                var solvedAction = AIActionInterpreter.InterpretMoveAction(_agentAction.ActionType, _unit, _enemyTargets, _allyTargets, abilityComponent);
                // If the action cannot be turned into a concrete move or aim, the whole move or
                // aimed action is skipped, so the turn can still progress.
                if(solvedAction != null)
                    AIController.HandleMove(solvedAction);
                else
                    EndCurrentAction();
            }
            else //aimed action
            {
                var solvedAction = AIActionInterpreter.InterpretAimedAction(_agentAction.ActionType, _unit, _enemyTargets, _allyTargets, abilityComponent);
                if (solvedAction != null)
                    AIController.HandleAction(solvedAction);
                else
                    EndCurrentAction();
            }
        }

        private void End()
        {
            state = UnitActivationState.End;

            // Any action or movement the live unit did not use this turn is skipped before the
            // component is removed.
            if (_unit && _unit.IsValidTarget)
            {
                if (!_unit.PerformedActionThisTurn)
                {
                    SkipAimedAction();
                }

                if (!_unit.MovedThisTurn)
                {
                    SkipMovementAction();
                }
            }
            else if (_unit == null)
            {
                Debug.LogWarning("Warning! AI Unit Activation is ending with a null unit! This shouldn't be possible!");
            }

            Debug.Log(string.Format("AI Unit Activation for {0} has Ended.", _unit != null ? _unit.Name : "null"));

            // Destroys this component, so no step may run after End.
            DestroySelf();
        }

        private void UpdateTargetLists()
        {
            // Both lists are replaced with fresh priority lists from UnitHelper each time this
            // runs.
            _enemyTargets = UnitHelper.GetEnemyTargetsPriorityList(_unit, _unit.Allegiance);
            _allyTargets = UnitHelper.GetAllyTargetsPriorityList(_unit, _unit.Allegiance);

            //in range info
            var updateInRange = new AIUpdateInRangeStatus();
            // The in-range status is worked out for the component at the current
            // _actionSequenceIndex, so it must run after the index is updated.
            _inRangeStatus = updateInRange.UpdateInRangeStatus(_unit, _ability.Get(_actionSequenceIndex), _enemyTargets);
        }

        public override void ContinueActivation()
        {
            Debug.Log(string.Format("AI Unit Activation is continuing..."));

            // If the unit has died, UnitIsStillValid has already ended and destroyed the
            // activation, so this must return at once.
            if (!UnitIsStillValid())
                return;

            // Clears the previous move or action choice, so a new one is chosen from MoveOrAction.
            ResetCurrentActionProperties();
            TransitionToState(UnitActivationState.MoveOrAction);
        }

        public override void ContinueActionSequence(int actionSequenceIndex)
        {
            Debug.Log(string.Format("AI Unit Activation is attempting continuing action sequence..."));

            if (!UnitIsStillValid())
                return;

            _actionSequenceIndex = actionSequenceIndex;
            UpdateTargetLists();
            // Setting MoveOrAction first means state cannot already equal ChoosingAgentAction, so
            // the transition below always runs. It enters at agent-action selection with the move
            // or action type kept.
            state = UnitActivationState.MoveOrAction;
            TransitionToState(UnitActivationState.ChoosingAgentAction);
        }

        private bool UnitIsStillValid()
        {
            if (_unit != null && _unit.IsValidTarget)
                return true;

            Debug.Log("AI Unit Activation can not continue action sequence because unit is dead!");
            // End is called here, so a false result means the component is already being
            // destroyed.
            End();
            return false;
        }

        public override void EndActivation()
        {
            Debug.Log(string.Format("AI Unit Activation is ending..."));
            TransitionToState(UnitActivationState.End);
        }

        private void EndCurrentAction()
        {
            // Which skip is used depends on the activation type chosen in ChooseMoveOrAction. None
            // is logged as an error and skips nothing.
            if (_activationType == UnitActivationType.Move)
                SkipMovementAction();
            else if (_activationType == UnitActivationType.Action)
                SkipAimedAction();
            else
            {
                Debug.LogError(string.Format("AIUnitActivation.PerformingAction ERROR! Cannot handle UnitActivationType {0} (This should not happen.)", _activationType));
                return;
            }
        }

        private void SkipCurrentActionStep()
        {
            GameController.Instance.GameStateCommands.SkipCurrentActionStep(_unit);
        }

        private void SkipMovementAction()
        {
            GameController.Instance.GameStateCommands.SkipMoveAction(_unit);
        }

        private void SkipAimedAction()
        {
            GameController.Instance.GameStateCommands.SkipAimedAction(_unit);
        }

        private void ResetCurrentActionProperties()
        {
            _activationType = UnitActivationType.None;
            _agentAction = null;
        }

        /// <summary>
        /// Drops the unit and agent references and empties the target lists before Destroy. Destroy
        /// takes effect at the end of the frame, so code still running in this call can continue.
        /// </summary>
        private void DestroySelf()
        {
            _unit = null;
            _agent = null;
            _enemyTargets.Clear();
            _allyTargets.Clear();
            Destroy(this);
        }
    }

}
