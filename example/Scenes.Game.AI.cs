using SolroRel.Spawning;
using SolroRel.Units;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// What the monsters' side uses on its turns: the spawn point prefab that the tile's spawner tokens become, and
        /// the spawn controller that brings a spawner's reinforcements onto the board. The AI controller makes itself.
        /// </summary>
        static void AIControllers(GameObject controllers)
        {
            controllers.GetComponent<SpawnPointController>().spawnPointPrefab = Resources.Load<GameObject>("Unit Prefabs/Spawn Point");
            controllers.AddComponent<SpawnController>();
        }
    }
}
