/*
 * Builds a move action whose destination is the unit's own current square, so the unit stays where
 * it is.
 */
using UnityEngine;
using SolroRel.Units;
using SolroRel.Zones;
using SolroRel.UnitGroups;

namespace SolroRel.AI.ActionSolvers
{
    public class SolveSit : Solver
    {
        public SolveSit()
        {
        }

        public SolvedMoveAction Solve(IUnitScript unit)
        {
            return new SolvedMoveAction(unit, unit.CurrentSquare.GridPoint);
        }
    }
}
