/*
 * One grid square: its coordinates and square type, settable pathfinding state, occupation by a
 * combat object, a tile effect, a world position, and resolution of combat abilities aimed at it.
 */
using UnityEngine;
using SolroRel.Abilities;
using SolroRel.Abilities.TileEffects;
using SolroRel.Combat;
using SolroRel.GridSystem;
using SolroRel.Pathfinding;
using SolroRel.Units;

namespace SolroRel
{
    public interface ISquareScript
    {
        // Grid coordinates of this square
        int X { get; }
        int Y { get; }
        GridPoint GridPoint { get; }

        SquareType Type { get; }

        // Pathfinding state
        bool Walkable { get; set; }
        bool WasChecked { get; set; }
        int CheckedWithSteps { get; set; }

        // Occupation state
        bool IsOccupied { get; }
        ICombatObject OccupyingObject { get; }
        bool IsOccupiedByUnit { get; }
        bool IsOpen { get; }
        bool IsCoveredByObstacle { get; }

        // Tile effect currently placed on this square
        ITileEffect CurrentTileEffect { get; }

        void SetPathNode(PathNode pathNode);

        /// <summary>
        /// Receives the source object, the combat action data and the ability action in one call.
        /// </summary>
        void ResolveCombatAbility(ICombatObject source, CombatActionData combatActionData, AbilityAction abilityAction);

        // Position of this square in the world
        Vector3 WorldPos { get; }

        void Occupy(ICombatObject combatObject);

        void ClearOccupation();

        void ResetWalkable();

        /// <summary>
        /// Takes a bool, so one call can both set and clear obstacle cover.
        /// </summary>
        void SetObstacleStatus(bool isObstacle);

        /// <summary>
        /// A square holds one tile effect reference, read through CurrentTileEffect.
        /// </summary>
        void SetTileEffect(ITileEffect tileEffect);

        void ClearTileEffect();
    }
}
