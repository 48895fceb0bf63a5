/*
 * Builds a spawner's combat data from an ISpawnerUnitData. The constructor copies its stats and
 * dice faces, wraps each enemy-table entry in a SpawnToken, and, unless the unit is a pre-spawner,
 * turns its darkness meter actions into on-death actions plus thresholds grouped by darkness cost.
 * Thresholds are sorted by cost, and each carries a chance and the actions sharing that cost. The
 * dice faces are later handed out through GetDiceData.
 */
using CharacterData.Spawner;
using SolroRel.DiceSystem;
using SolroRel.Spawning;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

namespace SolroRel.Units
{
    public class SpawnPointData : CombatObjectData, IDiceContributor, ISpawnPointData
    {
        protected int startingDarknessPower;
        protected int maxDarknessPowerThreshold;
        /// <summary>
        /// ParseStats overwrites the other defaults of 1 but not currentHealth, so it stays 1 until
        /// CurrentHealth is set.
        /// </summary>
        protected int currentHealth         = 1;
        protected int darknessPowerRate     = 1;
        protected int powerPerSkull         = 1;
        protected int healthTotal           = 1;
        protected int armorBase;
        protected Unit.IUnitData               baseUnitData;
        /// <summary>
        /// Empty arrays rather than null, so pre-spawners and spawners without normal actions still
        /// expose iterable arrays.
        /// </summary>
        protected SpawnerThreshold[]           spawnerThresholds     = new SpawnerThreshold[0];
        protected ISpawnerAction[]             onDeathSpawnerActions = new ISpawnerAction[0];
        protected List<SpawnToken>             spawnPool             = new List<SpawnToken>();

        #region IDiceContributor implementation

        /// <summary>
        /// Four Skull faces, kept unless the unit data supplies its own faces.
        /// </summary>
        private ActionDiceFace[] _diceFaces = new ActionDiceFace[]
        {
            ActionDiceFace.Skull,
            ActionDiceFace.Skull,
            ActionDiceFace.Skull,
            ActionDiceFace.Skull
        };

        #endregion

        public SpawnPointData(ISpawnerUnitData spawnerUnitData)
        {
            baseUnitData        = spawnerUnitData;
            name                = spawnerUnitData.Name;

            ParseStats(spawnerUnitData);
            ParseSpawnPool(spawnerUnitData.EnemyTable.Enemies);

            // Pre-spawners skip action parsing, so their thresholds and on-death actions stay
            // empty and maxDarknessPowerThreshold stays 0.
            if (!spawnerUnitData.IsPreSpawner)
            {
                ParseSpawnerActions(spawnerUnitData.DarknessMeterActionsList);
            }

            graphicsPrefab = spawnerUnitData.Prefab;
            rank           = UnitRank.Spawner;
        }

        public int CurrentHealth { get { return currentHealth; } set { currentHealth = value; } }

        public int DarknessPowerRate { get { return darknessPowerRate; } }

        public int StartingDarknessPower
        {
            get { return startingDarknessPower; }
        }

        public int MaxDarknessPowerThreshold
        {
            get { return maxDarknessPowerThreshold; }
        }

        public int PowerPerSkull { get { return powerPerSkull; } }

        public Unit.IUnitData BaseUnitData { get { return baseUnitData; } }

        public override int HealthTotal { get { return healthTotal; } }

        public override int ArmorBase { get { return armorBase; } }

        public SpawnerThreshold[] SpawnerThresholds { get { return spawnerThresholds; } }

        public ISpawnerAction[] OnDeathSpawnerActions { get { return onDeathSpawnerActions; } }

        /// <summary>
        /// Returns a new list on each call, so callers cannot add to or remove from the internal
        /// pool; the SpawnToken objects in it are the same instances.
        /// </summary>
        public List<SpawnToken> SpawnPool { get { return new List<SpawnToken>(spawnPool); } }

        public Sprite SpawnerPortrait
        {
            get
            {
                // baseUnitData is only assigned from an ISpawnerUnitData in the constructor, so
                // this cast succeeds unless a subclass replaces the field.
                return (BaseUnitData as ISpawnerUnitData).CardImage;
            }
        }

        #region Gameplay-Relevant Data Parsing
        
        private void ParseStats(ISpawnerUnitData spawnerUnitData)
        {
            healthTotal = spawnerUnitData.Health;
            armorBase   = spawnerUnitData.Armor;

            darknessPowerRate          = spawnerUnitData.PowerRate;
            startingDarknessPower      = spawnerUnitData.StartingPower;
            powerPerSkull              = spawnerUnitData.SkullPowerRate;

            // A null or empty face list keeps the four-Skull default.
            if (spawnerUnitData.DieFaces != null && spawnerUnitData.DieFaces.Count > 0)
            {
                _diceFaces = spawnerUnitData.DieFaces.ToArray();
            }
        }

        private void ParseSpawnPool(ReadOnlyCollection<CharacterData.Enemy.EnemySummaryData> enemyTableSummaryData)
        {
            foreach (CharacterData.Enemy.EnemySummaryData enemySummary in enemyTableSummaryData)
            {
                // Null entries are logged and skipped, so the pool can be shorter than the enemy
                // table.
                if (enemySummary == null)
                {
                    Debug.LogWarning(string.Format("Warning! Enemy Summary Data is null!"));
                    continue;
                }

                spawnPool.Add(new SpawnToken(enemySummary));
            }
        }

        private void ParseSpawnerActions(ReadOnlyCollection<DarknessMeterAction> darknessMeterActions)
        {
            List<ISpawnerAction> normalSpawnActions = new List<ISpawnerAction>();
            List<ISpawnerAction> onDeathSpawnActions = new List<ISpawnerAction>();

            foreach (DarknessMeterAction action in darknessMeterActions)
            {
                if (action.IsOnDeath)
                {
                    onDeathSpawnActions.Add(new SpawnerAction(action));
                }
                else
                {
                    normalSpawnActions.Add(new SpawnerAction(action));
                }
            }

            //build a SpawnerThreshold for each of the Spawn Actions of concern
            List<int> thresholdValues = normalSpawnActions.Select(action => action.DarknessCost).Distinct().ToList();

            List<SpawnerThreshold> thresholds = new List<SpawnerThreshold>();
            for (int i = 0; i < thresholdValues.Count; i++)
            {
                int threshold = thresholdValues[i];
                // Distinct keeps first-appearance order, so i ranks costs by where they first
                // occur, not by size. Costs 3, 5, 3, 8 give distinct values 3, 5, 8 and chances
                // 0.5, 0.75 and 1.0. With a single cost, i divided by zero is not a number, and
                // the check below replaces the chance with 1.
                float chance = 0.5f + Mathf.Lerp(0, 0.5f, ((float)i / (thresholdValues.Count - 1)));

                if (thresholdValues.Count <= 1)
                {
                    chance = 1;
                }

                SpawnerThreshold newThreshold = new SpawnerThreshold(threshold, chance);
                thresholds.Add(newThreshold);
            }

            // Stored before the early return, so on-death actions are kept even when there are no
            // normal actions.
            onDeathSpawnerActions = onDeathSpawnActions.ToArray();

            if (thresholds.Count <= 0)
            {
                Debug.LogWarning(string.Format("Warning! Could not find any vaild spawn actions for persistent spawner - {0}", Name));
                return;
            }

            // Sorting happens after chances are assigned, so a chance stays tied to its cost.
            // Costs first seen as 8 then 3 give 8 a chance of 0.5 and 3 a chance of 1.0, and 3
            // then comes first.
            spawnerThresholds = thresholds.OrderBy((item) => item.DarknessPowerThreshold).ToArray();

            maxDarknessPowerThreshold = spawnerThresholds.Max((threshold) => threshold.DarknessPowerThreshold);

            // The thresholds were built from these same costs, so every normal action lands in
            // exactly one threshold.
            foreach (SpawnerThreshold threshold in spawnerThresholds)
            {
                foreach (ISpawnerAction action in normalSpawnActions)
                {
                    if (action.DarknessCost == threshold.DarknessPowerThreshold)
                    {
                        threshold.AddSpawnerAction(action);
                    }
                }
            }
        }

        #endregion

        #region IDiceContributor methods

        /// <summary>
        /// Creates new dice data on each call from the current Allegiance and the parsed faces.
        /// </summary>
        public IActionDiceData GetDiceData()
        {
            return new ActionDiceData(Allegiance, _diceFaces);
        }
        
        #endregion

    }
}
