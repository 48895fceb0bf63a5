/*
 * Lists the kinds of action an AI agent can choose, from moving and sitting to attacking,
 * supporting and spawning.
 */
namespace SolroRel.AI
{
    public enum AgentActionType
    {
        None,
        MoveToTarget,
        Sit,
        FlankTarget,
        MoveToNearestAlly,
        MoveToNearestSquadLeader,
        MoveToAllies,
        AttackTarget,
        AttackTargetAOE,
        SupportAlly,
        DebuffTarget,
        SpawnNearTarget
    }
}
