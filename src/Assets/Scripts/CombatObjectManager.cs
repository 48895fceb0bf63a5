/*
 * Gathers every unit and spawn point belonging to one player index into a single list of combat
 * objects, asking the unit and spawn point controllers separately.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.Units
{
    public class CombatObjectManager : MonoBehaviour
    {
        public static List<ICombatObject> GetObjectsOfPlayerIndex(int playerIndex)
        {
            List<ICombatObject> localObjects = new List<ICombatObject>();
            List<IUnitScript> localUnits = UnitController.GetUnitsOfPlayerIndex(playerIndex);
            List<ISpawnPoint> localSpawnPoints = SpawnPointController.GetSpawnPointsOfPlayerIndex(playerIndex);

            // Units are added before spawn points, so callers see all units first in the returned
            // list.
            for (int i = 0; i < localUnits.Count; ++i)
            {
                localObjects.Add(localUnits[i]);
            }

            for (int i = 0; i < localSpawnPoints.Count; ++i)
            {
                localObjects.Add(localSpawnPoints[i]);
            }
            return localObjects;
        }
    }
}
