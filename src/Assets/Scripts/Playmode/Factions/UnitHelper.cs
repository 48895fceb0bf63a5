/*
 * Answers targeting questions for units by gathering combat objects per allegiance from the unit
 * controller and spawn point controller stored in Initialize. It then returns the nearest, a
 * random, or a ranked list of enemies or allies. Enemy sets are built by GetEnemyCombatObjects
 * from per-allegiance lists made by GetCombatObjectsForAllegiance, and Consul lists also carry
 * every spawn point. Ranked enemy lists merge TargetPriorityHelper scores with the unit's AI trait
 * targets, then sort by priority descending and distance ascending. Initialize must run before any
 * query that reads the controllers, and Clear sets them back to null. The remaining methods filter
 * a caller-given list by attack type or pick the extreme by armor, health, movement or attack
 * power.
 */
using UnityEngine;
using System.Collections.Generic;
using SolroRel.Targeting;
using SolroRel.Units;
using System.Linq;
using System;
using CharacterData;
using SolroRel.AI;

namespace SolroRel.Factions {
    /// <summary>
    /// All state lives in static fields, so every caller shares the controllers set by the latest
    /// Initialize.
    /// </summary>
    public static class UnitHelper {

        #region Fields

        /// <summary>
        /// Supplies the units of each allegiance; null until Initialize and again after Clear.
        /// </summary>
        private static UnitController _unitController = null;
        /// <summary>
        /// Supplies the spawn points, which GetCombatObjectsForAllegiance counts as Consul objects.
        /// </summary>
        private static SpawnPointController _spawnPointController;

        // Used by AI to help determine target priority
        private static TargetPriorityHelper targetPriorityHelper;

        #endregion

        #region Public Methods

        /// <summary>
        /// Calling this again replaces all three fields, including a newly built
        /// TargetPriorityHelper over the same controllers.
        /// </summary>
        public static void Initialize(UnitController unitController, SpawnPointController spawnPointController) {
            _unitController = unitController;
            _spawnPointController = spawnPointController;
            targetPriorityHelper = new TargetPriorityHelper(unitController, spawnPointController);
        }

        /// <summary>
        /// Linear scan that keeps the enemy with the smallest grid distance; returns null when no
        /// enemy qualifies.
        /// </summary>
        public static ITargetable GetClosestEnemyTarget(GridPoint gridPos, Allegiance allegiance) {
            List<ICombatObject> ememyCombatObjects = GetEnemyCombatObjects(allegiance);
            // Holds the best distance found so far; starting at infinity lets the first candidate
            // win. The comparison is strict, so for distances 5, 3, 3 the first enemy at 3 is
            // kept.
            float priority = Mathf.Infinity;
            ITargetable target = null;

            for (int i = 0; i < ememyCombatObjects.Count; i++) {

                // Objects standing on the queried cell are skipped. For Allegiance.None the enemy
                // list includes None units, so this keeps a unit at gridPos from choosing itself.
                if (ememyCombatObjects[i].GridPoint == gridPos) {
                    continue;
                }

                float distance = GridPoint.Distance(gridPos, ememyCombatObjects[i].GridPoint);
                if (distance < priority) {
                    priority = distance;
                    target = ememyCombatObjects[i] as ITargetable;
                }
            }
            return target;
        }

        /// <summary>
        /// UnityEngine.Random.Range with int arguments excludes the maximum, so the index stays
        /// within 0 to Count - 1; an empty enemy list gives null.
        /// </summary>
        public static ITargetable GetRandomEnemyTarget(Allegiance allegiance) {
            List<ICombatObject> ememyCombatObjects = GetEnemyCombatObjects(allegiance);
            if (ememyCombatObjects.Count > 0) {
                return ememyCombatObjects[UnityEngine.Random.Range(0, ememyCombatObjects.Count)] as ITargetable;
            }
            return null;
        }

        /// <summary>
        /// Converts every enemy object without filtering or ordering, in the order
        /// GetEnemyCombatObjects built them.
        /// </summary>
        public static List<ITargetable> GetAllEnemyTargets(Allegiance allegiance) {
            List<ICombatObject> ememyCombatObjects = GetEnemyCombatObjects(allegiance);
            List<ITargetable> allTargets = new List<ITargetable>();
            for (int i = 0; i < ememyCombatObjects.Count; i++) {
                allTargets.Add(ememyCombatObjects[i] as ITargetable);
            }
            return allTargets;
        }

        public static List<ITargetable> GetEnemyTargetsPriorityList(ICombatObject unit, Allegiance allegiance) {
            List<ICombatObject> ememyCombatObjects = GetEnemyCombatObjects(allegiance);
            // Takes the asking unit out of this local list, which matters for Allegiance.None
            // whose enemies include its own allegiance; Remove does nothing if it is absent.
            ememyCombatObjects.Remove(unit);
            List<PriorityTarget> priorityList = targetPriorityHelper.GetInitialPriorityList(unit, ememyCombatObjects);
            // The unit must implement IUnitScript, because its trait targets for the Neutral goal
            // are read through this cast.
            List<AITarget> aiTraitTargets = (unit as IUnitScript).GetAITargetPrioritiesForGoal(GoalType.Neutral);
            if (aiTraitTargets.Count > 0) {
                priorityList.AddRange(targetPriorityHelper.GetPriorityTargetsBasedOnAITraits(aiTraitTargets, ememyCombatObjects));
            }
            // Sorts by priority highest first, then by distance nearest first. Example: A(p 5, d
            // 4), B(p 5, d 2), C(p 7, d 9) become C, B, A.
            priorityList = priorityList.OrderByDescending(item => item.priority).ThenBy(item => item.distance).ToList<PriorityTarget>();
            List<ITargetable> priorityTargetable = new List<ITargetable>();
            for (int i = 0; i < priorityList.Count; i++) {
                priorityTargetable.Add(priorityList[i].target);
            }
            return priorityTargetable;
        }

        /// <summary>
        /// Unlike the enemy version, the asking unit is skipped by reference rather than by cell,
        /// and distances are measured from unit.GridPoint.
        /// </summary>
        public static ITargetable GetClosestAllyTarget(ICombatObject unit, Allegiance allegiance) {
            List<ICombatObject> targets = GetCombatObjectsForAllegiance(allegiance);
            float priority = Mathf.Infinity;
            ITargetable target = null;

            for (int i = 0; i < targets.Count; i++) {

                if (targets[i] == unit) {
                    continue;
                }

                float distance = GridPoint.Distance(unit.GridPoint, targets[i].GridPoint);
                if (distance < priority) {
                    priority = distance;
                    target = targets[i] as ITargetable;
                }
            }
            return target;
        }

        /// <summary>
        /// Scores each ally as rank value times health percent truncated to an integer. Example:
        /// rank value 3 and HealthPercent 0.456 give 3 * 45 = 135. There is no distance tie-break,
        /// so the stable sort keeps list order for equal scores, with units listed before spawn
        /// points.
        /// </summary>
        public static ITargetable GetHighestPriorityAllyTarget(Allegiance allegiance) {
            List<ICombatObject> targets = GetCombatObjectsForAllegiance(allegiance);
            List<PriorityTarget> targetsPriority = new List<PriorityTarget>();
            for (int i = 0; i < targets.Count; i++) {

                if (!(targets[i] is ITargetable)) {
                    continue;
                }

                PriorityTarget priorityTarget = new PriorityTarget(targets[i] as ITargetable);
                if (targets[i] is IUnitScript) {
                    IUnitScript unit = targets[i] as IUnitScript;
                    priorityTarget.priority = (unit.Rank.GetRankValue()) * (int)(unit.HealthPercent * 100);
                }
                else if (targets[i] is ISpawnPoint) {
                    ISpawnPoint spawnPoint = targets[i] as ISpawnPoint;
                    priorityTarget.priority = (spawnPoint.Rank.GetRankValue()) * (int)(spawnPoint.HealthPercent * 100);
                }
                targetsPriority.Add(priorityTarget);
            }

            // Entries scoring 0 are dropped, for example at HealthPercent below 0.01, which
            // truncates to 0. The i-- makes the element shifted into index i get checked too.
            for (int i = 0; i < targetsPriority.Count; i++) {
                if (targetsPriority[i].priority == 0) {
                    targetsPriority.RemoveAt(i);
                    i--;
                }
            }
            targetsPriority = targetsPriority.OrderByDescending(item => item.priority).ToList<PriorityTarget>();

            return (targetsPriority.Count > 0) ? targetsPriority[0].target : null;
        }

        /// <summary>
        /// Uses a different score, (11 - rank value) * HealthPercent rounded to an int, so lower
        /// rank values score higher. Example: rank value 3 at 0.8 gives 8 * 0.8 = 6.4, which rounds
        /// to 6. Rank value 10 at 0.4 gives 0.4, which rounds to 0, so that entry is dropped below.
        /// </summary>
        public static List<ITargetable> GetAllyTargetsPriorityList(IUnitScript unit, Allegiance allegiance) {
            List<ICombatObject> targets = GetCombatObjectsForAllegiance(allegiance);
            List<PriorityTarget> targetsPriority = new List<PriorityTarget>();
            for (int i = 0; i < targets.Count; i++) {

                if (!(targets[i] is ITargetable)) {
                    continue;
                }

                PriorityTarget priorityTarget = new PriorityTarget(targets[i] as ITargetable);
                if (targets[i] is IUnitScript) {
                    IUnitScript allyUnit = targets[i] as IUnitScript;
                    // Mathf.RoundToInt sends exact halves to the even integer, so a product of 2.5
                    // scores 2.
                    priorityTarget.priority = Mathf.RoundToInt((11 - allyUnit.Rank.GetRankValue()) * allyUnit.HealthPercent);
                }
                else if (targets[i] is ISpawnPoint) {
                    ISpawnPoint spawnPoint = targets[i] as ISpawnPoint;
                    priorityTarget.priority = Mathf.RoundToInt((11 - spawnPoint.Rank.GetRankValue()) * spawnPoint.HealthPercent);
                }
                // The distance from the asking unit breaks ties between equal scores in the sort
                // at the end.
                priorityTarget.distance = GridPoint.Distance(unit.GridPoint, targets[i].GridPoint);

                targetsPriority.Add(priorityTarget);
            }

            for (int i = 0; i < targetsPriority.Count; i++) {
                if (targetsPriority[i].priority == 0) {
                    targetsPriority.RemoveAt(i);
                    i--;
                }
            }
            targetsPriority = targetsPriority.OrderByDescending(item => item.priority).ThenBy(item => item.distance).ToList<PriorityTarget>();
            List<ITargetable> priorityTargetable = new List<ITargetable>();
            for (int i = 0; i < targetsPriority.Count; i++) {
                priorityTargetable.Add(targetsPriority[i].target);
            }
            return priorityTargetable;
        }

        /// <summary>
        /// Enemy mapping: Heroes fight Consul and None, Consul fight Heroes and None, and None
        /// fight all three including None itself. Any other allegiance value yields an empty list.
        /// </summary>
        private static List<ICombatObject> GetEnemyCombatObjects(Allegiance allegiance) {
            List<ICombatObject> combatObjects = new List<ICombatObject>();

            if (allegiance == Allegiance.Heroes) {
                combatObjects.AddRange(GetCombatObjectsForAllegiance(Allegiance.Consul));
                combatObjects.AddRange(GetCombatObjectsForAllegiance(Allegiance.None));
            }
            else if (allegiance == Allegiance.Consul) {
                combatObjects.AddRange(GetCombatObjectsForAllegiance(Allegiance.Heroes));
                combatObjects.AddRange(GetCombatObjectsForAllegiance(Allegiance.None));
            }
            else if (allegiance == Allegiance.None) {
                combatObjects.AddRange(GetCombatObjectsForAllegiance(Allegiance.Heroes));
                combatObjects.AddRange(GetCombatObjectsForAllegiance(Allegiance.Consul));
                combatObjects.AddRange(GetCombatObjectsForAllegiance(Allegiance.None));

            }
            return combatObjects;
        }

        /// <summary>
        /// Builds a new list on each call, so callers such as GetEnemyTargetsPriorityList can
        /// remove entries without changing controller data.
        /// </summary>
        private static List<ICombatObject> GetCombatObjectsForAllegiance(Allegiance allegiance) {
            List<ICombatObject> objects = new List<ICombatObject>();
            List<IUnitScript> units = _unitController.GetAllegianceUnits(allegiance);
            for (int i = 0; i < units.Count; i++) {
                objects.Add(units[i]);
            }

            // Spawn points count only as Consul objects, which makes them enemies of Heroes and
            // None and allies of Consul.
            if (allegiance == Allegiance.Consul) {
                List<ISpawnPoint> spawnPoints = _spawnPointController.GetAllSpawnPoints();
                for (int i = 0; i < spawnPoints.Count; i++) {
                    objects.Add(spawnPoints[i]);
                }
            }
            return objects;
        }

        /// <summary>
        /// Keeps only IUnitScript objects whose first standard attack exists and is melee. Spawn
        /// points and units without an attack are excluded, and input order is kept.
        /// </summary>
        public static List<ICombatObject> GetAllMeleeUnits(List<ICombatObject> units) {
            return units.Where(item => item is IUnitScript && (item as IUnitScript).StandardAttack != null
                && (item as IUnitScript).StandardAttack.GetFirst() != null
                && (item as IUnitScript).StandardAttack.GetFirst().AttackType == AttackType.Melee).ToList();
        }

        /// <summary>
        /// Same filter as GetAllMeleeUnits, matching a ranged first standard attack.
        /// </summary>
        public static List<ICombatObject> GetAllRangedUnits(List<ICombatObject> units) {
            return units.Where(item => item is IUnitScript && (item as IUnitScript).StandardAttack != null
                && (item as IUnitScript).StandardAttack.GetFirst() != null
                && (item as IUnitScript).StandardAttack.GetFirst().AttackType == AttackType.Ranged).ToList();
        }

        /// <summary>
        /// Same filter as GetAllMeleeUnits, matching a magic first standard attack.
        /// </summary>
        public static List<ICombatObject> GetAllMagicUnits(List<ICombatObject> units) {
            return units.Where(item => item is IUnitScript && (item as IUnitScript).StandardAttack != null
            && (item as IUnitScript).StandardAttack.GetFirst() != null
            && (item as IUnitScript).StandardAttack.GetFirst().AttackType == AttackType.Magic).ToList();
        }

        /// <summary>
        /// Every element must be an IUnitScript, since the sort key reads CurrentArmor through that
        /// cast. OrderBy is stable, so among equal armor values the earliest element in the input
        /// wins.
        /// </summary>
        public static ICombatObject GetLowestArmorUnit(List<ICombatObject> units) {
            if (units.Count == 0) {
                return null;
            }

            List<ICombatObject> lowest = units.OrderBy(item => (item as IUnitScript).CurrentArmor).ToList();
            return (units.Count > 0) ? lowest[0] : null;
        }

        /// <summary>
        /// Same contract as GetLowestArmorUnit, sorted descending; the first of several equal
        /// maximums is returned.
        /// </summary>
        public static ICombatObject GetHighestArmorUnit(List<ICombatObject> units) {
            if (units.Count == 0) {
                return null;
            }

            List<ICombatObject> highest = units.OrderByDescending(item => (item as IUnitScript).CurrentArmor).ToList();
            return (units.Count > 0) ? highest[0] : null;
        }

        /// <summary>
        /// Same contract as GetLowestArmorUnit, keyed on CurrentHealth.
        /// </summary>
        public static ICombatObject GetLowestHealthUnit(List<ICombatObject> units) {
            if (units.Count == 0) {
                return null;
            }

            List<ICombatObject> lowest = units.OrderBy(item => (item as IUnitScript).CurrentHealth).ToList();
            return (units.Count > 0) ? lowest[0] : null;
        }

        /// <summary>
        /// Descending on CurrentHealth; elements must be IUnitScript.
        /// </summary>
        public static ICombatObject GetHighestHealthUnit(List<ICombatObject> units) {
            if (units.Count == 0) {
                return null;
            }

            List<ICombatObject> highest = units.OrderByDescending(item => (item as IUnitScript).CurrentHealth).ToList();
            return (units.Count > 0) ? highest[0] : null;
        }

        /// <summary>
        /// Keyed on MaxHealth rather than current health, so damage taken does not affect the pick.
        /// </summary>
        public static ICombatObject GetLowestMaxHealthUnit(List<ICombatObject> units) {
            if (units.Count == 0) {
                return null;
            }

            List<ICombatObject> lowest = units.OrderBy(item => (item as IUnitScript).MaxHealth).ToList();
            return (units.Count > 0) ? lowest[0] : null;
        }

        /// <summary>
        /// Descending on MaxHealth; the earliest of equal maximums wins.
        /// </summary>
        public static ICombatObject GetHighestMaxHealthUnit(List<ICombatObject> units) {
            if (units.Count == 0) {
                return null;
            }

            List<ICombatObject> highest = units.OrderByDescending(item => (item as IUnitScript).MaxHealth).ToList();
            return (units.Count > 0) ? highest[0] : null;
        }

        /// <summary>
        /// Keyed on MovementRange; elements must be IUnitScript.
        /// </summary>
        public static ICombatObject GetLowestMovementUnit(List<ICombatObject> units) {
            if (units.Count == 0) {
                return null;
            }

            List<ICombatObject> lowest = units.OrderBy(item => (item as IUnitScript).MovementRange).ToList();
            return (units.Count > 0) ? lowest[0] : null;
        }

        /// <summary>
        /// Descending on MovementRange; the earliest of equal maximums wins.
        /// </summary>
        public static ICombatObject GetHighestMovementUnit(List<ICombatObject> units) {
            if (units.Count == 0) {
                return null;
            }

            List<ICombatObject> highest = units.OrderByDescending(item => (item as IUnitScript).MovementRange).ToList();
            return (units.Count > 0) ? highest[0] : null;
        }

        /// <summary>
        /// Non-unit objects are filtered out first, so mixed lists are accepted and null is
        /// returned when none are units. Units without a first standard attack sort with key 100.
        /// Example: powers 40, none, 120 pick the unit with 40.
        /// </summary>
        public static ICombatObject GetLowestStandardAttackUnit(List<ICombatObject> units) {
            if (units.Count == 0) {
                return null;
            }

            List<IUnitScript> unitScripts = units.Where(item => item is IUnitScript).Cast<IUnitScript>().ToList();
            List<IUnitScript> lowest = unitScripts.OrderBy(item => (item.StandardAttack != null && item.StandardAttack.GetFirst() != null) ? item.StandardAttack.GetFirst().Power : 100).ToList();
            return (lowest.Count > 0) ? lowest[0] : null;

        }

        /// <summary>
        /// Units without a first standard attack sort with key 0, so any unit with positive Power
        /// ranks ahead of them.
        /// </summary>
        public static ICombatObject GetHighestStandardAttackUnit(List<ICombatObject> units) {
            if (units.Count == 0) {
                return null;
            }

            List<IUnitScript> unitScripts = units.Where(item => item is IUnitScript).Cast<IUnitScript>().ToList();
            List<IUnitScript> highest = unitScripts.OrderByDescending(item => (item.StandardAttack != null && item.StandardAttack.GetFirst() != null) ? item.StandardAttack.GetFirst().Power : 0).ToList();
            return (highest.Count > 0) ? highest[0] : null;
        }

        /// <summary>
        /// After this call, queries that read the controllers fail until Initialize is called
        /// again.
        /// </summary>
        public static void Clear() {
            _unitController = null;
            _spawnPointController = null;
            targetPriorityHelper = null;
        }


        #endregion
    }
}
