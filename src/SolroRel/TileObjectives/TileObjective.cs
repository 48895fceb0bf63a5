/*
 * Holds the runtime state of one level objective, built from TileObjectiveData together with a
 * LevelObjectivesController reference. The constructor picks an ObjectiveRequirement subclass from
 * the requirement type and copies the flags, rewards, follow-up names and completion event. An
 * objective starts Queued and becomes Active through Activate. It leaves Active only when its
 * requirement reports Completed or Failed through RequirementStateChanged, or when
 * SetObjectiveState is called directly. Completion activates the follow-up objectives by name,
 * grants loot and hero unlocks, fires the completion event, notifies the controller and can re-arm
 * the objective. Failure may turn a Victory state into Defeat. State changes are broadcast through
 * OnStateChanged, to which TileObjectiveUI subscribes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using SolroRel.TileObjectives.RuntimeClasses;
using Loot;

namespace SolroRel.TileObjectives
{
    public class TileObjective : IDisplayText
    {
        public event StateChanged OnStateChanged;
        protected LevelObjectivesController questController;
        protected ObjectiveRequirement requirement;
        protected Allegiance ownerAllegiance;

        //the string which matches the requirement state.  Used for syncing
        protected string objectiveName = string.Empty;
        public string ObjectiveName
        {
            get { return objectiveName; }
        }

        protected ObjectiveState currentState = ObjectiveState.Queued;

        protected List<string> subsequentObjectives = new List<string>();
        protected bool hidden;
        protected bool resetOnCompletion;
        protected bool optionalTag;
        /// <summary>
        /// Set only for Consul-owned objectives. It affects DisplayState, not CurrentState or any
        /// logic in this class.
        /// </summary>
        protected bool invertVictoryStateForDisplay;
        private Loot.LootItemData[] _lootRewards = new Loot.LootItemData[0];
        private HeroUnlocksData _heroUnlocksData;
        protected VictoryState victoryState;

        public ObjectiveState CurrentState
        {
            get { return currentState; }
        }

        public bool Hidden
        {
            get { return hidden; }
        }

        public bool ResetOnCompletion
        {
            get { return resetOnCompletion; }
        }

        public bool OptionalTag
        {
            get { return optionalTag; }
        }

        /// <summary>
        /// Swaps Completed and Failed when the inversion flag is set; Queued and Active pass
        /// through unchanged. Example: a Consul objective whose requirement completed has
        /// CurrentState Completed but DisplayState Failed.
        /// </summary>
        public ObjectiveState DisplayState
        {
            get 
            { 
                if(invertVictoryStateForDisplay)
                {
                    if(CurrentState == ObjectiveState.Completed)
                    {
                        return ObjectiveState.Failed;
                    }
                    else if(CurrentState == ObjectiveState.Failed)
                    {
                        return ObjectiveState.Completed;
                    }
                    else
                    {
                        return CurrentState;
                    }
                }
                return CurrentState; 
            }
        }

        //TileObject IDisplayText Implementation
        public string DisplayText
        {
            // Falls back to "(None)" when no requirement was created, as after an unknown
            // requirement type or with the parameterless constructor.
            get { return requirement != null ? requirement.DisplayText : "(None)"; }
        }

        public bool HasUIElement
        {
            get { return this.uiElement != null; }
        }
        protected TileObjectiveUI uiElement;

        public List<string> SubsequentObjectives
        {
            get { return subsequentObjectives; }
        }

        public UnityEngine.Events.UnityEvent triggerOnComplete = new UnityEngine.Events.UnityEvent();

        public HeroUnlocksData HeroUnlocksData
        {
            get { return _heroUnlocksData; }
        }

        public LootItemData[] LootRewards
        {
            get { return _lootRewards; }
        }

        public VictoryState VictoryState
        {
            get { return victoryState; }
        }

        public TileObjective() { }

        public TileObjective(LevelObjectivesController questController, TileObjectiveData tileObjectiveData, Allegiance ownerAllegiance)
        {
            this.objectiveName = tileObjectiveData.ObjectiveName;
            this.questController = questController;
            this.ownerAllegiance = ownerAllegiance;
            this.hidden = tileObjectiveData.Hidden;
            this.resetOnCompletion = tileObjectiveData.ResetOnCompletion;
            this.optionalTag = tileObjectiveData.OptionalTag;

            if(this.ownerAllegiance == Allegiance.Consul)
            {
                this.invertVictoryStateForDisplay = true;
            }

            // Reading ObjectiveRequirement returns a fresh clone each time, so this objective's
            // requirement works on data no other objective shares.
            ParseRequirements(tileObjectiveData.ObjectiveRequirement);
            // Copied, so later edits to this list leave the source data's list alone. Unlocks,
            // loot and the completion event remain shared references.
            this.subsequentObjectives = new List<string>(tileObjectiveData.SubsequentObjectives);
            this._heroUnlocksData = tileObjectiveData.HeroUnlocksData;
            this._lootRewards = tileObjectiveData.LootRewards;
            this.victoryState = tileObjectiveData.VictoryState;

            this.triggerOnComplete = tileObjectiveData.triggerOnComplete;

            // No outside code can have subscribed yet, so only handlers attached during
            // construction see this notification.
            this.StateChanged();
        }

        public void Activate()
        {
            // Only Queued objectives start. Repeated calls, and calls on finished objectives, do
            // nothing.
            if(currentState != ObjectiveState.Queued)
            {
                return;
            }

            // The objective becomes Active before its requirement. If the requirement reports back
            // at once, UpdateObjectiveState's Active check therefore already passes.
            SetObjectiveState(ObjectiveState.Active);
            requirement.SetRequirementState(ObjectiveState.Active);
        }

        public void SetUIElementReference(TileObjectiveUI uiElement)
        {
            this.uiElement = uiElement;
        }

        private void ParseRequirements(ObjectiveRequirementData objectiveRequirementData)
        {            
            switch(objectiveRequirementData.Type)
            {
                case(ObjectiveRequirementType.KillAll):
                    requirement = new KillAll(objectiveRequirementData, this);
                    break;
                case(ObjectiveRequirementType.KillNumberOfType):
                    requirement = new KillNumberOfType(objectiveRequirementData, this);
                    break;
                case(ObjectiveRequirementType.KillAllOfType):
                    requirement = new KillAllOfType(objectiveRequirementData, this);
                    break;
                case(ObjectiveRequirementType.DefendNumberOfType):
                    requirement = new DefendNumberOfType(objectiveRequirementData, this);
                    break;
                case(ObjectiveRequirementType.HeroPartyInZone):
                    requirement = new HeroPartyInZone(objectiveRequirementData, this);
                    break;
                case(ObjectiveRequirementType.HeroPartyInZoneTimed):
                    requirement = new HeroPartyInZoneTimed(objectiveRequirementData, this);
                    break;
                case(ObjectiveRequirementType.UnitTypeInZone):
                    requirement = new UnitTypeInZone(objectiveRequirementData, this);
                    break;
                case(ObjectiveRequirementType.RoundCountdown):
                    requirement = new RoundCountdown(objectiveRequirementData, this);
                    break;
                case(ObjectiveRequirementType.InteractWithObjects):
                    requirement = new InteractWithObjects(objectiveRequirementData, this);
                    break;

                case(ObjectiveRequirementType.InteractWithObjectsTimed):
                    requirement = new InteractWithObjectsTimed(objectiveRequirementData, this);
                    break;

                case(ObjectiveRequirementType.Narrative):
                    requirement = new NarrativeRequirement(objectiveRequirementData, this);
                    break;

                // Logs the unknown type and leaves requirement unset.
                default:
                    Debug.LogError(
                        string.Format(
                            "ERROR! TileObjective could not parse requirement of type {0}!", 
                            objectiveRequirementData.Type
                            ));
                    break;
            }                        
        }        
        
        /// <summary>
        /// The argument is not read; state is always re-derived from the stored requirement.
        /// Listeners are notified even when nothing changed, and twice when the objective finishes:
        /// once inside SetObjectiveState and once here.
        /// </summary>
        public void RequirementStateChanged(ObjectiveRequirement requirement)
        {
            UpdateObjectiveState();
            this.StateChanged();
        }

        private void UpdateObjectiveState()
        {
            // Only Active objectives follow their requirement. Queued ones ignore early
            // requirement changes, and Completed or Failed ones stay finished.
            if(this.currentState != ObjectiveState.Active)
            {
                return;
            }

            var requirementIsComplete = requirement.CurrentState == ObjectiveState.Completed;
            var requirementIsFailed   = requirement.CurrentState == ObjectiveState.Failed;
            
            if(requirementIsComplete)
            {
                SetObjectiveState(ObjectiveState.Completed);
            }
            else if(requirementIsFailed)
            {
                SetObjectiveState(ObjectiveState.Failed);
            }
        }

        /// <summary>
        /// Public, so callers can force any state and bypass the Active-only rule of
        /// UpdateObjectiveState. Setting the current state again returns early, with no side
        /// effects and no notification.
        /// </summary>
        public void SetObjectiveState(ObjectiveState newState)
        {
            if(this.currentState == newState)
            {
                return;
            }

            this.currentState = newState;

            // The new state is stored before the handlers run, so a Reset inside
            // ObjectiveCompleted starts from Completed and can move the objective back to Active.
            if(this.currentState == ObjectiveState.Completed)
            {   
                ObjectiveCompleted();
            }
            else if(this.currentState == ObjectiveState.Failed)
            {
                ObjectiveFailed();
            }

            this.StateChanged();
        }

        public void TickRoundCount()
        {
            requirement.TickRoundCount();
        }

        public void StateChanged()
        {
            if(OnStateChanged != null)
            {
                OnStateChanged();
            }
        }

        /// <summary>
        /// Trace with ResetOnCompletion set: the state becomes Completed, follow-ups are activated,
        /// rewards are granted, the event fires and the controller is told. Reset then returns the
        /// objective to Active, and the outer SetObjectiveState notifies with the state already
        /// Active. Rewards can therefore be earned again on each completion.
        /// </summary>
        private void ObjectiveCompleted()
        {
            Debug.Log(string.Format("<color=green>Tile Objective {0} is complete!</color>", ObjectiveName));

            //when an objective is complete
            questController.ActivateObjectivesByName(SubsequentObjectives);
            AdventureManager.Instance.AddLootItems(LootRewards);
            AdventureManager.Instance.HandleHeroLocksAndUnlocks(this.HeroUnlocksData);

            if(this.triggerOnComplete != null)
            {
                this.triggerOnComplete.Invoke();
            }

            questController.ObjectiveWasCompleted();

            if(ResetOnCompletion)
            {
                Reset();
            }
        }

        private void ObjectiveFailed()
        {
            Debug.Log(string.Format("<color=red>Tile Objective is failed!</color>"));

            //Actions to perform when an objective is failed
            if(victoryState == VictoryState.Victory)
            {
                victoryState = VictoryState.Defeat;
            }

            // Failure reports through the same ObjectiveWasCompleted call as completion.
            // Follow-ups, rewards and the completion event are not triggered on this path.
            questController.ObjectiveWasCompleted();
        }

        public void HighlightObjective(bool highlight)
        {
            requirement.HighlightObjective(highlight);
        }

        /// <summary>
        /// Clears the requirement and re-activates it before the objective itself. Unlike Activate,
        /// this path starts from Completed, not Queued.
        /// </summary>
        private void Reset()
        {
            Debug.Log(string.Format("<color=yellow>Resetting objective - {0}</color>", ObjectiveName));
            requirement.Reset();
            requirement.SetRequirementState(ObjectiveState.Active);
            SetObjectiveState(ObjectiveState.Active);
        }

        public void ObjectiveUIClicked()
        {
            requirement.FocusObjective();
        }

        private void OnDestroy()
        {
            OnStateChanged = null;
        }
    }
}
