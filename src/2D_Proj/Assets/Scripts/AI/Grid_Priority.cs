using System.Collections.Generic;
using SolroRel.Factions;
using SolroRel.Units;
using SolroRel.Abilities;
using System.Linq;
using SolroRel.Zones;

namespace SolroRel.AI {

    /// <summary>
    /// Used for ranking attackZone options based on how many targets are affected by each point in the attackZone.
    /// as well as rating the AOE targeted Ability based off the enemy unit Proximities and efficiency.
    /// </summary>
    public class GridPriority {
        public static GridPoint GetHighestPriorityAOETarget(ICombatObject unit, IAbilityComponent abilityComponent, List<GridPoint> possiblePoints) {

            List<PriorityGridPoint> pointSet = PriorityGridPoint.GetPoints(possiblePoints);
            List<SolroRel.Targeting.ITargetable> enemies = UnitHelper.GetAllEnemyTargets(unit.Allegiance);
            //Increase Priority of each area enemy is in
            for (int i = 0; i < pointSet.Count; i++) {
                List<GridPoint> damagedEnemyPoints = GridZoneController.GetDamageZoneGridPoints(pointSet[i].GridPoint, abilityComponent, 0).Select(point => point.GridPoint).ToList();
                for (int j = 0; j < enemies.Count; j++) {
                    if (damagedEnemyPoints.Contains(enemies[j].GridPoint)) {
                        pointSet[i].Priority++;
                    }
                }
            }
            pointSet = pointSet.OrderByDescending(item => item.Priority).ToList();
            return pointSet[0].GridPoint;
        }
    }

    public class PriorityGridPoint {
        public int Priority = 0;
        public GridPoint GridPoint = GridPoint.zero;

        public PriorityGridPoint(GridPoint gridPoint) {
            GridPoint = gridPoint;
        }

        public static List<PriorityGridPoint> GetPoints(List<GridPoint> gridPoints) {
            List<PriorityGridPoint> list = new List<PriorityGridPoint>();
            for (int i = 0; i < gridPoints.Count; i++) {
                list.Add(new PriorityGridPoint(gridPoints[i]));
            }
            return list;
        }
    }
}
