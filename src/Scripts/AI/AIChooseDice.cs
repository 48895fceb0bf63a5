/*
 * Picks, for the AI player whose turn it is, one combat object and one action die face from the
 * pool, then either assigns that face to the object or tells the DiceController that it could not.
 * The whole choice runs inside the constructor, so creating an instance performs the assignment.
 * Candidate faces are gathered as weighted entries from three sources: a flat fallback list, bonus
 * faces with a random offset, and special faces that depend on whether the object is a spawn
 * point, a hero or another unit. The entries are sorted by weight, and the first face found in the
 * pool wins.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using SolroRel.Units;
using SolroRel.DiceSystem;
using SolroRel.GameStates;
using SolroRel.TurnOrderSystem;

namespace SolroRel.AI
{
    public class AIChooseDice
    {
        // D E F A U L T   C O N S T R U C T O R
        public AIChooseDice(DiceController diceController)
        {
            // The object is chosen first because the special-face weights depend on its kind and
            // abilities.
            ICombatObject combatObject = ChooseCombatObjectForDiceAssignment(TurnOrder.CurrentPlayerIndex);

            ActionDiceFace actionDiceFace = GetValidDiceBasedOnPriority(combatObject, diceController);

            // A null object also makes GetValidDiceBasedOnPriority return None, so either
            // condition means nothing can be assigned, and the controller is told through
            // AICouldNotAssignDice instead.
            if (combatObject == null || actionDiceFace == ActionDiceFace.None)
            {
                diceController.AICouldNotAssignDice();
                return;
            }

            diceController.AssignDiceToCombatObject(actionDiceFace, combatObject);
        }

        private ICombatObject ChooseCombatObjectForDiceAssignment(int playerIndex)
        {
            // Only objects of the given player that report CanBeAssignedDice are candidates. If
            // none qualify, the method returns null.
            List<ICombatObject> combatObjects = CombatObjectManager.GetObjectsOfPlayerIndex(playerIndex)
                .Where(unit => unit.CanBeAssignedDice)
                .ToList();

            // Prefer Assigning Dice to Units over Spawn Points.
            combatObjects = combatObjects
                .OrderByDescending(x => x is IUnitScript)
                // Prefer Assigning Dice to Heroic Units before Monster Units.
                .ThenByDescending(x => x.Rank)
                .ToList();

            // After sorting, index 0 holds a unit ahead of every spawn point if any unit
            // qualified, and among those it holds the one with the highest Rank value.
            if (combatObjects.Count > 0)
            {
                return combatObjects[0];
            }
            return null;
        }

        /// <summary>
        /// Returns None for a null object, or when no face on the priority list is in the pool.
        /// </summary>
        private ActionDiceFace GetValidDiceBasedOnPriority(ICombatObject combatObject, DiceController diceController)
        {
            if (combatObject == null)
            {
                return ActionDiceFace.None;
            }

            GoalType goalType = GoalType.Neutral;

            // A face can appear several times with different weights, for example MovementBonus at
            // 1 in the base list and near 5 in the bonus list. The duplicates do no harm because
            // the highest entry for a face is reached first.
            List<ActionDicePriority> actionDicePriorities = new List<ActionDicePriority>();
            actionDicePriorities.AddRange(GetBaseDicePriorities());
            actionDicePriorities.AddRange(GetBonusDicePriorities(goalType));
            actionDicePriorities.AddRange(GetSpecialDicePriorities(goalType, combatObject));

            // The sort is stable, so entries of equal weight keep insertion order: base entries
            // come before bonus entries, and bonus entries come before special ones. For example,
            // a hero able to cast red specials gets RedSpecial at 20, while PowerBonusX2 is 20
            // plus an offset from -3 to 2. With an offset of 0, 1 or 2 it reaches at least 20, and
            // if both faces are in the pool, PowerBonusX2 is chosen.
            actionDicePriorities = actionDicePriorities.OrderByDescending(x => x.priority).ToList();

            ActionDiceFace choosenDiceFace = ActionDiceFace.None;

            bool foundDice = false;
            while (!foundDice && actionDicePriorities.Count > 0)
            {
                foundDice = false;

                // Entries are consumed from the front, highest weight first, until one face is in
                // the pool or the list runs out.
                ActionDiceFace diceFace = actionDicePriorities[0].diceFace;
                actionDicePriorities.RemoveAt(0);

                if (diceController.IsDiceInPool(diceFace))
                {
                    choosenDiceFace = diceFace;
                    foundDice = true;
                }
            }

            return choosenDiceFace;
        }

        /// <summary>
        /// Every face listed here gets weight 1, the lowest used anywhere, so these entries act
        /// only as fallbacks when no higher entry's face is in the pool. Among them list order
        /// decides, starting with RedSpecial.
        /// </summary>
        private List<ActionDicePriority> GetBaseDicePriorities()
        {
            List<ActionDicePriority> actionDicePriorities = new List<ActionDicePriority>()
            {
                new ActionDicePriority
                (
                    ActionDiceFace.RedSpecial,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.BlueSpecial,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.SkullX2,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.Skull,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.MovementBonus,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.MovementBonusX2,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.PowerBonus,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.PowerBonusX2,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.BlockBonus,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.BlockBonusX2,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.Heal,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.HealX2,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.GreenSpecial,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.WildSpecial,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.MeleeBonus,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.RangedBonus,
                    1
                ),
                new ActionDicePriority
                (
                    ActionDiceFace.MagicBonus,
                    1
                )
            };

            return actionDicePriorities;
        }

        /// <summary>
        /// Doubled faces weigh twice as much as single ones, for example PowerBonus at 10 and
        /// PowerBonusX2 at 20, and movement ranks below power and block.
        /// </summary>
        private List<ActionDicePriority> GetBonusDicePriorities(GoalType goalType)
        {
            ActionDicePriority bonusMoveAD = new ActionDicePriority
            (
                ActionDiceFace.MovementBonus,
                5
            );
            ActionDicePriority bonusMoveXTwoAD = new ActionDicePriority
            (
                ActionDiceFace.MovementBonusX2,
                10
            );
            ActionDicePriority bonusPowerAD = new ActionDicePriority
            (
                ActionDiceFace.PowerBonus,
                10
            );
            ActionDicePriority bonusPowerXTwoAD = new ActionDicePriority
            (
                ActionDiceFace.PowerBonusX2,
                20
            );
            ActionDicePriority bonusBlockAD = new ActionDicePriority
            (
                ActionDiceFace.BlockBonus,
                10
            );
            ActionDicePriority bonusBlockXTwoAD = new ActionDicePriority
            (
                ActionDiceFace.BlockBonusX2,
                20
            );

            // An Offensive goal adds 10 to the power pair and a Defensive goal adds 10 to the
            // block pair. Neutral leaves all six weights unchanged.
            if (goalType == GoalType.Offensive)
            {
                bonusPowerAD.priority += 10;
                bonusPowerXTwoAD.priority += 10;
            }
            else if (goalType == GoalType.Defensive)
            {
                bonusBlockAD.priority += 10;
                bonusBlockXTwoAD.priority += 10;
            }

            List<ActionDicePriority> priorities = new List<ActionDicePriority>()
            {
                bonusMoveAD,
                bonusMoveXTwoAD,
                bonusPowerAD,
                bonusPowerXTwoAD,
                bonusBlockAD,
                bonusBlockXTwoAD
            };

            // Add Randomness
            for (int i = 0; i < priorities.Count; i++)
            {
                ActionDicePriority actionDicePriority = priorities[i];
                // The integer overload of Random.Range excludes its upper bound, so each weight
                // shifts by -3 to 2. MovementBonus at 5 ends between 2 and 7, so it still outranks
                // every base entry.
                actionDicePriority.priority += UnityEngine.Random.Range(-3, 3);
                // The adjusted entry is stored back at index i so the new weight stays in the
                // list.
                priorities[i] = actionDicePriority;
            }

            return priorities;
        }

        /// <summary>
        /// Spawn points are checked first. Any other object is treated as a unit and split by
        /// whether its Rank is Hero.
        /// </summary>
        private List<ActionDicePriority> GetSpecialDicePriorities(GoalType goalType, ICombatObject combatObject)
        {
            if (combatObject is ISpawnPoint)
            {
                return GetSpawnPointSpecialDicePriority();
            }

            // Hero or Monster
            IUnitScript unit = combatObject as IUnitScript;
            if (unit.Rank == UnitRank.Hero)
            {
                return GetHeroSpecialDicePriority(goalType, unit);
            }
            return GetMonsterSpecialDicePriority(goalType, unit);
        }

        /// <summary>
        /// Spawn points favour SkullX2 at 100 and Skull at 50, above every other weight in this
        /// class, so a spawn point takes a skull face whenever one is in the pool. With only Skull
        /// available, the loop passes over SkullX2 and picks Skull.
        /// </summary>
        private List<ActionDicePriority> GetSpawnPointSpecialDicePriority()
        {
            ActionDicePriority spawnSingleAD = new ActionDicePriority
            (
                ActionDiceFace.Skull,
                50
            );
            ActionDicePriority spawnDoubleAD = new ActionDicePriority
            (
                ActionDiceFace.SkullX2,
                100
            );

            List<ActionDicePriority> priorities = new List<ActionDicePriority>()
            {
                spawnSingleAD,
                spawnDoubleAD
            };

            return priorities;
        }

        /// <summary>
        /// A hero gets a red or blue special entry only when at least one of its abilities matches
        /// that face. The weight is 20, plus 10 for red under an Offensive goal or for blue under a
        /// Defensive one, with no random offset.
        /// </summary>
        private List<ActionDicePriority> GetHeroSpecialDicePriority(GoalType goalType, IUnitScript unit)
        {
            List<ActionDicePriority> castingPriorities = new List<ActionDicePriority>();

            if (unit.AbilitiesThatMatchCastingRequirementCount(ActionDiceFace.RedSpecial) > 0)
            {
                ActionDicePriority redSpecialAD = new ActionDicePriority
                (
                    ActionDiceFace.RedSpecial,
                    20
                );

                if (goalType == GoalType.Offensive)
                {
                    redSpecialAD.priority += 10;
                }

                castingPriorities.Add(redSpecialAD);
            }

            if (unit.AbilitiesThatMatchCastingRequirementCount(ActionDiceFace.BlueSpecial) > 0)
            {
                ActionDicePriority blueSpecialAD = new ActionDicePriority
                (
                    ActionDiceFace.BlueSpecial,
                    20
                );

                if (goalType == GoalType.Defensive)
                {
                    blueSpecialAD.priority += 10;
                }

                castingPriorities.Add(blueSpecialAD);
            }

            return castingPriorities;
        }

        /// <summary>
        /// Monsters get the same red and blue entries as heroes, and also a Skull entry at 10 when
        /// an ability matches Skull.
        /// </summary>
        private List<ActionDicePriority> GetMonsterSpecialDicePriority(GoalType goalType, IUnitScript unit)
        {
            List<ActionDicePriority> castingPriorities = new List<ActionDicePriority>();

            if (unit.AbilitiesThatMatchCastingRequirementCount(ActionDiceFace.RedSpecial) > 0)
            {
                ActionDicePriority redSpecialAD = new ActionDicePriority
                (
                    ActionDiceFace.RedSpecial,
                    20
                );

                if (goalType == GoalType.Offensive)
                {
                    redSpecialAD.priority += 10;
                }

                castingPriorities.Add(redSpecialAD);
            }

            if (unit.AbilitiesThatMatchCastingRequirementCount(ActionDiceFace.BlueSpecial) > 0)
            {
                ActionDicePriority blueSpecialAD = new ActionDicePriority
                (
                    ActionDiceFace.BlueSpecial,
                    20
                );

                if (goalType == GoalType.Defensive)
                {
                    blueSpecialAD.priority += 10;
                }

                castingPriorities.Add(blueSpecialAD);
            }

            if (unit.AbilitiesThatMatchCastingRequirementCount(ActionDiceFace.Skull) > 0)
            {
                ActionDicePriority skullAD = new ActionDicePriority
                (
                    ActionDiceFace.Skull,
                    10
                );

                castingPriorities.Add(skullAD);
            }

            // Unlike hero entries, monster entries receive the -3 to 2 offset, so a monster's
            // RedSpecial ranges from 17 to 22 and can tie or swap places with the doubled bonus
            // faces.
            for (int i = 0; i < castingPriorities.Count; i++)
            {
                ActionDicePriority actionDicePriority = castingPriorities[i];
                actionDicePriority.priority += UnityEngine.Random.Range(-3, 3);
                castingPriorities[i] = actionDicePriority;
            }

            return castingPriorities;
        }
    }
}
