using SolroRel.Combat;

namespace SolroRel.Abilities.PhysicalEffects
{
    public interface IPhysicalEffect
    {
        // Display name for physical effect
        string Name { get; }

        // Used to begin resolution of physical effect or special quality
        void Resolve(CombatAction combatAction);
    }

    public interface IPhysicalEffectAction
    {
        // Called by the CombatAction script when an action has hit a target
        void Resolve(CombatAction combatAction);
    }

    // List all common and custom physical effect ids here
    public enum PhysicalEffectID
    {
        None,
        Push,
        Pull,
        Swap,
        Leap,
        Teleport
    }
}
