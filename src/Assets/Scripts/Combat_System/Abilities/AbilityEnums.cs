using System;

namespace SolroRel.Abilities
{
    public enum AbilityTriggerType
    {
        OnCast,
        OnHit,
        OnAssign,
        OnRoundStart, // At the start of the round for units
        OnRoundEnd, // At the end of the round for units
        OnDeath // When a unit dies in battle
    }

    public enum AbilityType
    {
        Offensive = 0,
        Supportive = 1,
        MovementWalk = 2,
        MovementAim = 3,
        Spawning = 4,
        ObjectInteraction = 5
    }

    public enum CharacterAnimationType
    {
        None = 0,
        Selected = 1,
        PickedUp = 2,
        IsDead = 3,
        Attack = 4,
        AttackSpecial = 5,
        Dance = 6,
        Hit = 7,
        Block = 8,
        Taunt = 9,
        Cheer = 10,
        Consume = 11,
        Interact = 12,
        Special1 = 13,
        Special2 = 14
    }

    public enum CombatPhase
    {
        Instant = 0,
        Interrupt = 1,
        Normal = 2,
        Response = 3
    }

    [Flags]
    public enum ValidTargets
    {
        Opponent    = 1 << 0,
        Ally        = 1 << 1,
        Self        = 1 << 2, // Only valid for individual units
        Empty       = 1 << 3  // Only valid for individual squares
    }
}
