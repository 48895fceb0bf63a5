/*
 * Holds serializable data describing objectives. ObjectiveRequirementData stores the settings of
 * one requirement: type, display text, round limit, target allegiance, IDs, tags, threshold, zones
 * and interactable objects. TileObjectiveData bundles such a requirement with the objective's
 * name, flags, follow-up names, rewards, victory state and completion event. Both expose only
 * getters. TileObjectiveData hands out a fresh clone of its requirement on every read, while the
 * other references it returns are shared. The KillAll factory builds a ready-made requirement for
 * eliminating one allegiance.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using Loot;
using SolroRel.InteractableObjects;
using SolroRel.Adventures;
using ReusableScripts.MonoBehaviours;
using Sirenix.OdinInspector;

namespace SolroRel.TileObjectives
{
    [Serializable]
    public class ObjectiveRequirementData
    {
        [SerializeField] protected Allegiance allegianceRequirement;
        [SerializeField] protected ObjectStateType objectStateType;
        [SerializeField] protected OnCountBehaviour onCountBehaviour;
        /// <summary>
        /// Defaults to Narrative, so a requirement created without a type becomes a
        /// NarrativeRequirement in TileObjective.ParseRequirements.
        /// </summary>
        [SerializeField] protected ObjectiveRequirementType objectiveRequirementType = ObjectiveRequirementType.Narrative;
        [SerializeField] protected string baseDisplayText = "Requirement Text";
        [SerializeField] protected int roundLimit = -1;

        /// <summary>
        /// Both arrays start with a single "None" entry rather than being empty.
        /// </summary>
        [SerializeField] protected string[] targetIDs = new string[]{"None"};
        [SerializeField] protected string[] objectiveTags = new string[]{"None"};
        [SerializeField] protected int objectiveThreshold = -1;

        [SerializeField] protected List<ZoneScript> zoneScripts = new List<ZoneScript>();
        [SerializeField] protected List<InteractableObjectScript> interactableObjects = new List<InteractableObjectScript>();

        public ObjectiveRequirementType Type
        {
            get { return objectiveRequirementType; }
        }

        public string BaseDisplayText
        {
            get { return baseDisplayText; }
        }

        public int RoundLimit
        {
            get { return roundLimit; }
        }

        public Allegiance AllegianceRequirement
        {
            get { return allegianceRequirement; }
        }

        public string[] TargetIDs
        {
            get { return targetIDs; }
        }

        public string[] ObjectiveTags
        {
            get { return objectiveTags; }
        }

        public int ObjectiveThreshold
        {
            get { return objectiveThreshold; }
        }

        public ObjectStateType ObjectStateType
        {
            get { return objectStateType; }
        }

        public List<ZoneScript> ZoneScripts
        {
            get { return zoneScripts; }
        }

        public OnCountBehaviour OnCountBehaviour
        {
            get { return onCountBehaviour; }
        }

        public List<InteractableObjectScript> InteractableObjects
        {
            get { return interactableObjects; }
        }

        /// <summary>
        /// Every field is copied. Arrays and lists get new containers, but the ZoneScript and
        /// InteractableObjectScript entries still point at the same scene objects.
        /// </summary>
        public ObjectiveRequirementData Clone
        { 
            get 
            { 
                return new ObjectiveRequirementData()
                {
                    objectiveRequirementType = this.Type,
                    baseDisplayText = this.BaseDisplayText,
                    roundLimit = this.RoundLimit,
                    allegianceRequirement = this.AllegianceRequirement,
                    targetIDs = this.TargetIDs.Clone() as string[],
                    objectiveTags = this.ObjectiveTags.Clone() as string[],
                    objectiveThreshold = this.ObjectiveThreshold,
                    objectStateType = this.ObjectStateType,
                    zoneScripts = new List<ZoneScript>(this.ZoneScripts),
                    onCountBehaviour = this.OnCountBehaviour,
                    interactableObjects = new List<InteractableObjectScript>(this.InteractableObjects)
                }; 
            }
        }

        //Static Factory Methods
        public static ObjectiveRequirementData KillAll(Allegiance targetAllegiance)
        {            
            // Only type, allegiance, text and round limit are set; IDs, tags, threshold, zones and
            // objects keep their field defaults.
            return new ObjectiveRequirementData()
            {
                objectiveRequirementType = ObjectiveRequirementType.KillAll,
                allegianceRequirement = targetAllegiance,
                baseDisplayText = "Eliminate all enemies.",
                roundLimit = -1
            };
        }
    }

    /// <summary>
    /// Unlike ObjectiveRequirementData, this class is not marked Serializable and has no
    /// parameterless constructor, so every value arrives through the constructor.
    /// </summary>
    public class TileObjectiveData
    {
        private string _objectiveName = string.Empty;

        private ObjectiveRequirementData _objectiveRequirement;

        private bool _hidden;

        private bool _activeAtStart;

        private bool _resetOnCompletion;

        private bool _optionalTag;

        private List<string> _subsequentObjectives = new List<string>();

        private Loot.LootItemData[] _lootRewards = new Loot.LootItemData[0];

        private HeroUnlocksData _heroUnlocksData = null;

        private VictoryState _victoryState;

        /// <summary>
        /// Public field, handed by reference to TileObjective, which invokes it on completion.
        /// </summary>
        public UnityEngine.Events.UnityEvent triggerOnComplete;

        public TileObjectiveData
        (
            string objectiveName, 
            ObjectiveRequirementData objectiveRequirement, 
            bool hidden, 
            bool activeAtStart,
            bool resetOnCompletion,
            bool optionalTag,
            List<string> subsequentObjectives,
            HeroUnlocksData heroUnlocksData,
            LootItemData[] lootRewards,
            VictoryState victoryState,
            UnityEngine.Events.UnityEvent triggerOnComplete
        )
        {
            this._objectiveName = objectiveName;
            this._objectiveRequirement = objectiveRequirement;
            this._hidden = hidden;
            this._activeAtStart = activeAtStart;
            this._resetOnCompletion = resetOnCompletion;
            this._optionalTag = optionalTag;
            // The list, unlock data, loot array and event are stored as given, not copied. Only
            // the requirement is cloned, and only when it is read.
            this._subsequentObjectives = subsequentObjectives;
            this._heroUnlocksData = heroUnlocksData;
            this._lootRewards = lootRewards;
            this._victoryState = victoryState;
            this.triggerOnComplete = triggerOnComplete;
        }

        public string ObjectiveName
        {
            get { return _objectiveName; }            
        }

        public ObjectiveRequirementData ObjectiveRequirement
        {
            // Returns a new clone on each access, so callers can change what they get without
            // touching the stored requirement. Two reads yield two distinct objects.
            get { return _objectiveRequirement.Clone; }
        }

        public bool Hidden
        {
            get { return _hidden; }
        }

        public bool ActiveAtStart
        {
            get { return _activeAtStart; }
        }

        public bool ResetOnCompletion
        {
            get { return _resetOnCompletion; }
        }

        public bool OptionalTag
        {
            get { return _optionalTag; }
        }

        public List<string> SubsequentObjectives
        {
            // Returned by reference; TileObjective copies it into a list of its own.
            get { return _subsequentObjectives; }
        }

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
            get { return _victoryState; }
        }
    }
}
