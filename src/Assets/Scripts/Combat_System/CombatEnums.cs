/*
 * Shared combat enums: aiming modes, area shapes, attack kinds, crystal colors, movement styles,
 * grid directions and unit action kinds. The combat, data and grid code all use them.
 */
using System;

namespace SolroRel
{
    public enum AimingType
    {
        Single = 0,
        Directional = 1,
        Self = 2,
        /// <summary>
        /// SingleTarget and Centered are aliases with value 0. They compare equal to Single and
        /// cannot sit beside it as separate case labels.
        /// </summary>
        SingleTarget = Single,
        Centered = Single
    }

    public enum AreaEffectType
    {
        Single = 0,
        Burst1 = 1,
        Burst2 = 2,
        Burst3 = 3,
        Cross1 = 4,
        Cross2 = 5,
        Cross3 = 6,
        Lance2 = 7,
        Lance3 = 8,
        Lance5 = 9,
        Sweep1 = 10,
        Sweep2 = 11,
        Sweep3 = 12,
        Wave1 = 13,
        Wave2 = 14,
        Wave3 = 15,
        Custom = 16
    }

    public enum AttackType
    {
        Melee = 0,
        Ranged = 1,
        Magic = 2,
        Generic = 3
    }

    [Flags]
    public enum CrystalColor
    {
        /// <summary>
        /// Colors combine bitwise; for example, Red | Green is 5, and None (0) means no color is
        /// set.
        /// </summary>
        None    = 0,
        Red     = 1 << 0,
        Blue    = 1 << 1,
        Green   = 1 << 2,
        Yellow  = 1 << 3
    }

    public enum MovementStyle
    {
        Walk = 0,
        Slippery = 1,
        Fly = 2,
        Teleport = 3
    }

    public enum NavDir
    {
        /// <summary>
        /// The compass values 0 to 7 run clockwise from North; Center and None follow them.
        /// </summary>
        North = 0,
        NorthEast = 1,
        East = 2,
        SouthEast = 3,
        South = 4,
        SouthWest = 5,
        West = 6,
        NorthWest = 7,
        Center = 8,
        None = 9
    }

    public enum UnitActionType
    {
        None = 0,
        AbilityAction = 1,
        Move = 2,
        Interact = 3,
        EndTurn = 4
    }
}
