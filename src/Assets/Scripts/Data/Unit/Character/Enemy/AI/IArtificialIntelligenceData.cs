/*
 * AI configuration for a unit: aimed and movement action lists, target lists for offensive,
 * defensive and neutral goals, and float thresholds for the offensive and defensive goals.
 */
using SolroRel.AI;
using System.Collections.ObjectModel;

namespace CharacterData
{
    public interface IArtificialIntelligenceData
    {
        ReadOnlyCollection<IAgentAction> AimedAgentActions { get; }
        ReadOnlyCollection<AITarget> DefensiveTargets { get; }
        float DefensiveThreshold { get; }
        ReadOnlyCollection<IAgentAction> MovementAgentActions { get; }
        ReadOnlyCollection<AITarget> NeutralTargets { get; }
        ReadOnlyCollection<AITarget> OffensiveTargets { get; }
        float OffensiveThreshold { get; }
    }
}
