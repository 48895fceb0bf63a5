/*
 * Holds a character's AI configuration as Unity-serialized fields: aimed and movement actions,
 * defensive, neutral and offensive target lists, and two float thresholds. Each list property
 * creates its backing list on first read, so callers get a list to fill rather than null. The
 * explicit IArtificialIntelligenceData members hand the same data out read-only. Targets come back
 * as wrappers over the live lists, and actions as snapshots cast to IAgentAction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolroRel.AI;
using UnityEngine;

namespace CharacterData
{
    [System.Serializable]
    public class ArtificialIntelligenceData : IArtificialIntelligenceData
    {
        [SerializeField]
        private List<AimedAgentAction> _aimedAgentActions;

        public List<AimedAgentAction> AimedAgentActions
        {
            // The field can be null when the object was not filled by deserialization, so the list
            // is created on first access. Later reads return that same instance.
            get { return _aimedAgentActions ?? (_aimedAgentActions = new List<AimedAgentAction>()); }
        }

        [SerializeField]
        private List<AITarget> _defensiveTargets;

        public List<AITarget> DefensiveTargets
        {
            get { return _defensiveTargets ?? (_defensiveTargets = new List<AITarget>()); }
        }

        [SerializeField]
        private float _defensiveThreshold;

        public float DefensiveThreshold
        {
            get { return _defensiveThreshold; }
            set { _defensiveThreshold = value; }
        }

        [SerializeField]
        private List<MovementAgentAction> _movementAgentActions;

        public List<MovementAgentAction> MovementAgentActions
        {
            get { return _movementAgentActions ?? (_movementAgentActions = new List<MovementAgentAction>()); }
        }

        [SerializeField]
        private List<AITarget> _neutralTargets;

        public List<AITarget> NeutralTargets
        {
            get { return _neutralTargets ?? (_neutralTargets = new List<AITarget>()); }
        }

        [SerializeField]
        private List<AITarget> _offensiveTargets;

        public List<AITarget> OffensiveTargets
        {
            get { return _offensiveTargets ?? (_offensiveTargets = new List<AITarget>()); }
        }

        /// <summary>
        /// A new instance starts at 100; DefensiveThreshold has no initializer and starts at 0.
        /// </summary>
        [SerializeField]
        private float _offensiveThreshold = 100f;

        public float OffensiveThreshold
        {
            get { return _offensiveThreshold; }
            set { _offensiveThreshold = value; }
        }

        System.Collections.ObjectModel.ReadOnlyCollection<SolroRel.AI.IAgentAction> IArtificialIntelligenceData.AimedAgentActions
        {
            // Copies each element into a new list typed as IAgentAction, because a
            // List<AimedAgentAction> cannot be wrapped as a read-only collection of the interface
            // directly. The result is a snapshot, so actions added afterwards do not appear in it.
            get { return AimedAgentActions.Cast<IAgentAction>().ToList().AsReadOnly(); }
        }

        System.Collections.ObjectModel.ReadOnlyCollection<AITarget> IArtificialIntelligenceData.DefensiveTargets
        {
            // AsReadOnly wraps the live list without copying it, so targets added later through
            // DefensiveTargets also show up in a collection returned earlier.
            get { return DefensiveTargets.AsReadOnly(); }
        }

        System.Collections.ObjectModel.ReadOnlyCollection<AITarget> IArtificialIntelligenceData.NeutralTargets
        {
            get { return NeutralTargets.AsReadOnly(); }
        }

        System.Collections.ObjectModel.ReadOnlyCollection<AITarget> IArtificialIntelligenceData.OffensiveTargets
        {
            get { return OffensiveTargets.AsReadOnly(); }
        }

        System.Collections.ObjectModel.ReadOnlyCollection<SolroRel.AI.IAgentAction> IArtificialIntelligenceData.MovementAgentActions
        {
            // A snapshot built the same way as the aimed actions above, so later changes to
            // MovementAgentActions are not reflected in it.
            get { return MovementAgentActions.Cast<IAgentAction>().ToList().AsReadOnly(); }
        }
    }
}
