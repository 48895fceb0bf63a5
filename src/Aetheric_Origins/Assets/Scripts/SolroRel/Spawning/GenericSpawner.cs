/*
 * Spawns the monsters and heroes listed on this object near its world position, which is rounded
 * to a grid point with world z used as grid y. For each entry it asks DungeonController for the
 * closest open square and hands the unit to SpawnController for the matching player. If a spawn
 * effect prefab is set, it is created on that square. After each batch it calls
 * UnitGroupController.CreateNewSpawnUnitGroups once. In play mode the object switches itself off
 * in Awake, so SpawnMonsters and SpawnHeroes only run when other code calls them.
 */
#region Header
using System.Collections.Generic;
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using CharacterData.Enemy;
using SolroRel.GridSystem;
using SolroRel.UnitGroups;
using SolroRel.Units;
using UnityEngine;
#endregion Header

namespace SolroRel.Spawning
{
    /// <summary>
    /// This script acts provides simple spawn controls over monsters and/or heroes at the prefab 
    /// GameObject location.
    /// </summary>
    [ExecuteInEditMode]
    public class GenericSpawner : MonoBehaviour
    {
        [Header("Spawn VFX prefabs")]
        [SerializeField]
        protected GameObject monsterSpawnEffectPrefab;
        [SerializeField]
        protected GameObject heroSpawnEffectPrefab;

        [Header("General")]
        [SerializeField]
        protected string nameOverride = string.Empty;

        [Header("Monsters")]
        [SerializeField]
        protected List<EnemySummaryData> monsters = new List<EnemySummaryData>();

        [Header("Heroes")]
        [SerializeField]
        protected List<GameHeroData> heroes = new List<GameHeroData>();

        #region Monobehaviour Lifecycle

        // Awake is called when the script instance is being loaded.
        void Awake()
        {
            useGUILayout = false;
            // ExecuteInEditMode makes Awake run in the editor too, and there the object stays
            // active.
            if(Application.isPlaying)
            {
                gameObject.SetActive(false);
            }
        }
        #endregion Monobehaviour Lifecycle

        /// <summary>
        /// Spawns all monsters at the open squares closest to this spawner.
        /// </summary>
        public void SpawnMonsters()
        {
            // Position (3.6, 0, -1.4) gives grid point (4, -1).
            int currentX = Mathf.RoundToInt(transform.position.x);
            int currentY = Mathf.RoundToInt(transform.position.z);
            GridPoint gridPoint = new GridPoint(currentX, currentY);

            Debug.Log(string.Format("Spawn Units at {0}", gridPoint));

            foreach(IEnemySummaryData monster in monsters)
            {
                SpawnToken token = new SpawnToken(monster);
                // Looked up again for each monster, always from the same origin point.
                ISquareScript closestSquare = DungeonController.GetClosestOpenSquare(gridPoint);
                // If no open square is found, the unit spawns at a default-constructed GridPoint.
                GridPoint monsterSpawnGridPoint = new GridPoint();
                if(closestSquare != null)
                {
                    monsterSpawnGridPoint = closestSquare.GridPoint;
                }

                // Monsters are always owned by the Player2 slot of GameController.
                SpawnController.SpawnMonsterFromToken(
                        token,
                        GameController.Instance.GetPlayer((int)PlayerData.Player.PlayerIndex.Player2),
                        monsterSpawnGridPoint,
                        null,
                        true,
                        false
                        );
                // An unassigned prefab tests false, so no effect is created.
                if(monsterSpawnEffectPrefab)
                {
                    // Grid y maps back to world z, at height 0.
                    Instantiate(monsterSpawnEffectPrefab, new Vector3(monsterSpawnGridPoint.x, 0.0f, monsterSpawnGridPoint.y), Quaternion.identity);
                }
            }
            // Runs once, after every monster in the list is spawned.
            UnitGroupController.CreateNewSpawnUnitGroups();
        }

        /// <summary>
        /// Spawns all heroes.
        /// </summary>
        public void SpawnHeroes()
        {
            int currentX = Mathf.RoundToInt(transform.position.x);
            int currentY = Mathf.RoundToInt(transform.position.z);
            GridPoint gridPoint = new GridPoint(currentX, currentY);

            Debug.Log(string.Format("Spawn Units at {0}", gridPoint));

            foreach(GameHeroData hero in heroes)
            {

                // Each GameHeroData entry is wrapped in a new HeroData before spawning.
                HeroData heroData = new HeroData(hero);

                ISquareScript closestSquare = DungeonController.GetClosestOpenSquare(gridPoint);
                GridPoint heroSpawnGridPoint = new GridPoint();
                if(closestSquare != null)
                {
                    heroSpawnGridPoint = closestSquare.GridPoint;
                }

                // Heroes are always owned by the Player1 slot of GameController.
                SpawnController.SpawnHero(
                    heroData,
                    GameController.Instance.GetPlayer((int)PlayerData.Player.PlayerIndex.Player1),
                    heroSpawnGridPoint,
                    null
                );
                if(heroSpawnEffectPrefab)
                {
                    Instantiate(heroSpawnEffectPrefab, new Vector3(heroSpawnGridPoint.x, 0.0f, heroSpawnGridPoint.y), Quaternion.identity);
                }
            }
            UnitGroupController.CreateNewSpawnUnitGroups();
        }
    }
}
