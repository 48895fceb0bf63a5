using SolroRel.Units;

namespace SolroRel.Abilities
{
    public interface ICombatActionData
    {

        // Display name for combat action
        string Name { get; set; }

        // Which unit that created this action
        ICombatObject Source { get; set; }

        // Base value of combat action
        int Power { get; set; }

        // What was the flavor of this combat action
        AbilityType AbilityType { get; set; }

        // Valid targets this combat action can impact
        ValidTargets ValidTargets { get; set; }

        // Can this combat action put a crimp into the defense armor value of the target?
        bool IgnoreArmor { get; set; }

        // Can defensive bonuses be applied to this combat action?
        bool CanBeBlocked { get; set; }

        // Can force set the aggro value for a unit
        int ForcedAggro { get; set; }

        // Checks to see if this combat action can affect the given target
        bool CanTarget(ValidTargets target);

        // Used to add valid targets to this combat action
        void AddTarget(ValidTargets target);
    }
}
