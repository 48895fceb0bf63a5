/*
 * Flag set of component special properties; values combine bitwise, so IgnoreArmor | IgnoreBlock
 * is 9. No member is 0, so the empty set has no name, and DisplayText gives each member a readable
 * label.
 */
using System;
using ReusableScripts.CustomAttributes;

namespace SolroRel.Abilities
{
    [Flags]
    public enum SpecialProperties
    {
        [DisplayText("Ignore Armor")]
        IgnoreArmor = 1 << 0,
        [DisplayText("Ignore Opponents for Line of Sight")]
        IgnoreOpponentsForLineOfSight = 1 << 1,
        [DisplayText("Ignore Walls for Line of Sight")]
        IgnoreWallsForLineOfSight = 1 << 2,
        [DisplayText("Ignore Block")]
        IgnoreBlock = 1 << 3
    }
}
