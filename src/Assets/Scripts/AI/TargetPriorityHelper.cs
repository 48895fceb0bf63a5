/*
 * Builds lists of PriorityTarget entries that an AI unit can use when choosing whom to act
 * against. One path scores every targetable combat object by its current aggro and by its grid
 * distance from the acting unit. The other path walks the unit's AI trait list in order and adds
 * the enemies each trait matches, using that trait's threshold as the priority. Group traits
 * (melee, ranged, magic) may add many entries, while each stat-extreme trait adds one entry.
 */
using System.Collections.Generic;
using SolroRel.Factions;
using SolroRel.Targeting;
using SolroRel.Units;

namespace SolroRel.AI
{
    public class TargetPriorityHelper
    {
        protected UnitController unitController;
        protected SpawnPointController spawnPointController;

        public TargetPriorityHelper(UnitController unitController, SpawnPointController spawnPointController)
        {
            this.unitController = unitController;
            this.spawnPointController = spawnPointController;
        }

        /// <summary>
        /// Returns one entry per ITargetable in targetUnits, in input order; an empty input gives
        /// an empty list.
        /// </summary>
        public List<PriorityTarget> GetInitialPriorityList(ICombatObject unit, List<ICombatObject> targetUnits)
        {
            List<PriorityTarget> priorityList = new List<PriorityTarget>();
            for (int i = 0; i < targetUnits.Count; ++i)
            {
                // Non-targetable objects are skipped, so the result can be shorter than
                // targetUnits and the as-cast below never yields null.
                if (targetUnits[i] is ITargetable == false) { continue; }

                PriorityTarget priorityTarget = new PriorityTarget(targetUnits[i] as ITargetable);
                int priority = 0;
                // Targetable objects that are not IUnitScript keep priority 0 because they have no
                // aggro value to read.
                if (targetUnits[i] is IUnitScript)
                {
                    priority = (targetUnits[i] as IUnitScript).CurrentAggro;
                }
                priorityTarget.priority = priority;
                // Distance runs from the acting unit's grid point to this target's, and only this
                // method fills it in.
                priorityTarget.distance = GridPoint.Distance(unit.GridPoint, targetUnits[i].GridPoint);
                // Replaces the "TAG" default so these entries are marked as aggro-based.
                priorityTarget.priorityTag = "AGGRO";
                priorityList.Add(priorityTarget);
            }
            return priorityList;
        }

        /// <summary>
        /// The result follows the order of aiTargetPriorities, and each entry's priority is the
        /// trait's threshold rather than a computed score. Example: traits [TargetRanged threshold
        /// 5, TargetLowestHealth threshold 3] with two ranged enemies give three entries: two
        /// tagged RANGED with priority 5, then one tagged LOWEST HP with priority 3.
        /// </summary>
        public List<PriorityTarget> GetPriorityTargetsBasedOnAITraits(List<CharacterData.AITarget> aiTargetPriorities, List<ICombatObject> enemyCombatObjects)
        {
            List<PriorityTarget> targetsInPriority = new List<PriorityTarget>();

            // Entries are not merged, so an enemy matched by two traits appears twice, once with
            // each trait's threshold and tag.
            for (int i = 0; i < aiTargetPriorities.Count; ++i)
            {
                AITargetPriority targetPriority = aiTargetPriorities[i].TargetPriority;
                int threshold = aiTargetPriorities[i].Threshold;
                switch (targetPriority)
                {
                    case AITargetPriority.TargetMelee:
                        // Every unit the helper returns for the group is wrapped with the same
                        // threshold and tag.
                        targetsInPriority.AddRange(ConvertCombatObjectsToPriorityTargets(UnitHelper.GetAllMeleeUnits(enemyCombatObjects), threshold, "MELEE"));
                        break;
                    case AITargetPriority.TargetRanged:
                        targetsInPriority.AddRange(ConvertCombatObjectsToPriorityTargets(UnitHelper.GetAllRangedUnits(enemyCombatObjects), threshold, "RANGED"));
                        break;
                    case AITargetPriority.TargetMagic:
                        targetsInPriority.AddRange(ConvertCombatObjectsToPriorityTargets(UnitHelper.GetAllMagicUnits(enemyCombatObjects), threshold, "MAGIC"));
                        break;
                    case AITargetPriority.TargetLowestArmor:
                        // Single-pick traits always add exactly one entry; if the helper's result
                        // is null or not ITargetable, the as-cast stores a null target.
                        targetsInPriority.Add(new PriorityTarget(UnitHelper.GetLowestArmorUnit(enemyCombatObjects) as ITargetable, threshold, "LOWEST ARMOR"));
                        break;
                    case AITargetPriority.TargetHighestArmor:
                        targetsInPriority.Add(new PriorityTarget(UnitHelper.GetHighestArmorUnit(enemyCombatObjects) as ITargetable, threshold, "HIGHEST ARMOR"));
                        break;
                    case AITargetPriority.TargetLowestHealth:
                        targetsInPriority.Add(new PriorityTarget(UnitHelper.GetLowestHealthUnit(enemyCombatObjects) as ITargetable, threshold, "LOWEST HP"));
                        break;
                    case AITargetPriority.TargetHighestHealth:
                        targetsInPriority.Add(new PriorityTarget(UnitHelper.GetHighestHealthUnit(enemyCombatObjects) as ITargetable, threshold, "HIGHEST HP"));
                        break;
                    case AITargetPriority.TargetLowestMaxHealth:
                        targetsInPriority.Add(new PriorityTarget(UnitHelper.GetLowestMaxHealthUnit(enemyCombatObjects) as ITargetable, threshold, "LOWEST MAX HP"));
                        break;
                    case AITargetPriority.TargetHighestMaxHealth:
                        targetsInPriority.Add(new PriorityTarget(UnitHelper.GetHighestMaxHealthUnit(enemyCombatObjects) as ITargetable, threshold, "HIGHEST MAX HP"));
                        break;
                    case AITargetPriority.TargetLowestMovement:
                        targetsInPriority.Add(new PriorityTarget(UnitHelper.GetLowestMovementUnit(enemyCombatObjects) as ITargetable, threshold, "LOWEST MOVEMENT"));
                        break;
                    case AITargetPriority.TargetHighestMovement:
                        targetsInPriority.Add(new PriorityTarget(UnitHelper.GetHighestMovementUnit(enemyCombatObjects) as ITargetable, threshold, "HIGHEST MOVEMENT"));
                        break;
                    case AITargetPriority.TargetLowestBasicAttack:
                        targetsInPriority.Add(new PriorityTarget(UnitHelper.GetLowestStandardAttackUnit(enemyCombatObjects) as ITargetable, threshold, "LOWEST POWER"));
                        break;
                    case AITargetPriority.TargetHighestBasicAttack:
                        targetsInPriority.Add(new PriorityTarget(UnitHelper.GetHighestStandardAttackUnit(enemyCombatObjects) as ITargetable, threshold, "HIGHEST POWER"));
                        break;
                    // Any other AITargetPriority value adds nothing to the list.
                    default:
                        break;
                }
            }
            return targetsInPriority;
        }

        /// <summary>
        /// Output count and order match newTargets, and every entry shares the given threshold and
        /// tag.
        /// </summary>
        private List<PriorityTarget> ConvertCombatObjectsToPriorityTargets(List<ICombatObject> newTargets, int threshold, string priorityTag)
        {
            List<PriorityTarget> targetsInPriority = new List<PriorityTarget>();
            for (int i = 0; i < newTargets.Count; ++i)
            {
                // Objects that are not ITargetable become entries with a null target instead of
                // being skipped, unlike in GetInitialPriorityList.
                targetsInPriority.Add(new PriorityTarget(newTargets[i] as ITargetable, threshold, priorityTag));
            }
            return targetsInPriority;
        }
    }
}
