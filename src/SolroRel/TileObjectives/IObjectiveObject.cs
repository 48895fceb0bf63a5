/*
 * How an objective object is judged (killed, health below a percent, or carrying a status effect),
 * what happens when it is counted, and its display state.
 */
using SolroRel.Abilities;
using SolroRel.CameraSystem;
using SolroRel.GridSystem;
using SolroRel.Targeting;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.TileObjectives
{
    public enum ObjectStateType : int
    {
        Kill = 0,
        HealthBelowPercent = 1,
        HasStatusEffect = 2
    }

    public enum OnCountBehaviour : int
    {
        DoNothing = 0,
        DestroyUnit = 1
    }

    public enum ObjectiveObjectState : int
    {
        Normal = 0,
        Inactive = 1,
        Highlighted = 2
    }
}
