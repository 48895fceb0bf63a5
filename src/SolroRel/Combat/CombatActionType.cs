/*
 * Kinds of combat action: ability and direct actions, then death, rally, spawner, consumable and
 * wait actions.
 */
namespace SolroRel.Combat
{
    public enum CombatActionType : int
    {
        AbilityAction = 0,
        DirectAction = 1,

        DeathAction = 2,
        RallyAction = 3,
        SpawnerAction = 4,
        ConsumableAction = 5,

        WaitAction = 6
    }
}
