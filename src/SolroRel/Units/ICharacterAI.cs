/*
 * AI traits for a character: offensive and defensive thresholds, target lists for offensive,
 * defensive and neutral cases, and the move and aimed actions it may choose from.
 */
using System.Collections.Generic;
using SolroRel.AI;

namespace SolroRel.Units
{
    public interface IAITraits
    {
        float OffensiveThreshold { get; }
        float DefensiveThreshold { get; }
        List<CharacterData.AITarget> OffensiveTargets { get; }
        List<CharacterData.AITarget> DefensiveTargets { get; }
        List<CharacterData.AITarget> NeutralTargets { get; }
        List<IAgentAction> MoveActions { get; }
        List<IAgentAction> AimedActions { get; }
    }
}
