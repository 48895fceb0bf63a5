/*
 * AI targeting preferences, first by attack type, then in lowest/highest pairs for armor, max
 * health, health, movement and basic attack. Each lowest value is even and its highest partner
 * odd.
 */
namespace SolroRel.Units
{
    public enum AITargetPriority : int
    {
        None = 0,

        TargetMelee = 1,
        TargetRanged = 2,
        TargetMagic = 3,

        TargetLowestArmor = 4,
        TargetHighestArmor = 5,
        TargetLowestMaxHealth = 6,
        TargetHighestMaxHealth = 7,
        TargetLowestHealth = 8,
        TargetHighestHealth = 9,
        TargetLowestMovement = 10,
        TargetHighestMovement = 11,

        TargetLowestBasicAttack = 12,
        TargetHighestBasicAttack = 13
    }
}
