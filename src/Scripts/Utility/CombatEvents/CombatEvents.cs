/*
 * Static hub for combat notifications. Gameplay code calls a publisher, which first produces
 * feedback (floating text, thought bubbles, sound, a camera refresh) or side effects such as aggro
 * and rally checks, and then raises the matching static event. An event is raised only when it has
 * subscribers, so with no listeners a publisher does nothing beyond its feedback. Because the
 * events are static, their subscribers stay attached until ClearEvents drops them all.
 */
using UnityEngine;
using SolroRel.Units;
using SolroRel.Abilities.StatusEffects;
using SolroRel.FloatingTextSystem;
using SolroRel.CameraSystem;
using SolroRel.SFX;
using SolroRel.ThoughtBubbles;
using SolroRel.UnitGroups;

namespace SolroRel.CombatEvent
{
    public class CombatEvents : MonoBehaviour
    {
        public static event CEUnitHasDied OnUnitHasDied;

        public static event CEUnitWasRemovedFromGame OnUnitWasRemovedFromGame;

        public static event CEUnitReceivedDamage OnUnitReceivedDamage;

        public static event CEUnitReceivedStatusEffect OnUnitReceivedStatusEffect;

        public static event CEUnitEnteredSquare OnUnitEnteredSquare;

        public static event CEUnitActivationHasEnded OnUnitEndedActivation;

        public static event CEUnitCalledRally OnUnitCalledRally;

        public static event CEUnitGainedAggro OnUnitGainedAggro;

        public static event CEUnitWasAssignedActionDice OnUnitWasAssignedActionDice;


        #region Publishers
        /// <summary>
        /// Publishes that a Unit has lost health, armor, or block, and samples things like word for how much and floating text notifications
        /// for each instance.
        /// </summary>
        /// <param name="source">Unit who is the source of this event</param>
        /// <param name="healthLost"></param>
        /// <param name="armorLost"></param>
        /// <param name="blockLost"></param>
        /// <param name="target"></param>
        public static void UnitWasDamaged(ICombatObject source, int healthLost, int armorLost, int blockLost, ICombatObject target)
        {
            // Full feedback applies only to units, and spawn points get text alone. Any other
            // target gets no feedback but still raises OnUnitReceivedDamage below.
            if (target is IUnitScript)
            {
                IUnitScript unit = (IUnitScript)target;

                if (blockLost > 0)
                {
                    FloatingTextController.LostBlock(blockLost, target);
                }

                if (armorLost > 0)
                {
                    FloatingTextController.LostArmor(armorLost, target);
                }

                // Wound text is created even when healthLost is zero, unlike the block and armor
                // text above.
                FloatingTextController.CreateWoundText(healthLost, target);

                // The blocked-hit sound is placed at the unit's current square, so CurrentSquare
                // must be set.
                if (blockLost > 0)
                {
                    AudioController.PlaySoundEffect(SoundEffectID.HitBlocked, unit.CurrentSquare.WorldPos, 0f);
                }

                if (healthLost > 0)
                {
                    // A hit of 3 or more health makes the source laugh and the target frown, so
                    // source must be non-null here; healthLost 4 gives both bubbles. A hit of 1 or
                    // 2 gives only the target's frown, with a last argument of 0.1 instead of 0.5.
                    if (healthLost >= 3)
                    {
                        ThoughtBubbleController.CreateThought(ThoughtIconType.EmoteLaugh, source.GameObject, 1.8f, 0.5f);
                        ThoughtBubbleController.CreateThought(ThoughtIconType.EmoteFrown, target.GameObject, 1.8f, 0.5f);
                    }
                    else
                    {
                        ThoughtBubbleController.CreateThought(ThoughtIconType.EmoteFrown, target.GameObject, 1.8f, 0.1f);
                    }
                }
                else
                {
                    // When healthLost is zero or negative, the target shows a tongue emote
                    // instead.
                    ThoughtBubbleController.CreateThought(ThoughtIconType.EmoteTongue, target.GameObject, 1.8f, 0.2f);
                }
            }
            //spawn points cannot lose blocks, nor can they react to lost armor beyond displaying the floating text.
            else if (target is ISpawnPoint)
            {
                if (armorLost > 0)
                {
                    FloatingTextController.LostArmor(armorLost, target);
                }

                FloatingTextController.CreateWoundText(healthLost, target);
            }

            // Raised for every target type after the feedback, with only the target as payload.
            if (OnUnitReceivedDamage != null)
            {
                OnUnitReceivedDamage.Invoke(target);
            }
        }

        // Status Effects do not go through the attack sequence for damage, so they need a custom publisher for invoking a UI update
        public static void UnitWasDamaged(ICombatObject target, string directSourceName, int damageDealt)
        {
            // Damage from status effects gets only wound text and the event: no thought bubbles,
            // sounds, or block and armor text.
            FloatingTextController.CreateWoundText(damageDealt, target);

            if (OnUnitReceivedDamage != null)
            {
                OnUnitReceivedDamage.Invoke(target);
            }
        }

        /// <summary>
        /// Publishes that a Unit has healed, and creates floating text notification. May increase source's aggro
        /// </summary>
        /// <param name="target"></param>
        /// <param name="healAmount"></param>
        /// <param name="source"></param>
        public static void UnitWasHealed(ICombatObject target, int healAmount, ICombatObject source)
        {
            if (healAmount > 0)
            {
                FloatingTextController.CreateHealText(healAmount, target);
            }

            // Healing aggro goes only to a concrete UnitScript source and only for a positive
            // amount; a zero heal shows no text and gives no aggro.
            if (healAmount > 0 && source is UnitScript)
            {
                ((UnitScript)source).TriggerHealAggro();
            }
        }

        /// <summary>
        /// StatusEffectsHost.ApplyStatusEffect calls this after its immunity check, only for
        /// effects that are not hidden, not muted and not of the State type.
        /// </summary>
        public static void CombatObjectGainedStatusEffects(ICombatObject target, IStatusEffect statusEffect, ICombatObject source)
        {
            FloatingTextController.GainedStatusEffect(statusEffect, target);

            if (OnUnitReceivedStatusEffect != null)
            {
                OnUnitReceivedStatusEffect.Invoke(target, statusEffect);
            }
        }

        /// <summary>
        /// Publishes that a object has been killed and triggers any events that occur when an object dies
        /// </summary>
        /// <param name="target"></param>
        /// <param name="source"></param>
        public static void CombatObjectWasKilled(ICombatObject source, ICombatObject target)
        {
            // Only unit killers gain aggro, scaled by the victim's rank. OnUnitHasDied is still
            // raised when target is null.
            if (source is IUnitScript && target != null)
            {
                IUnitScript uSource = (IUnitScript)source;

                uSource.AdjustAggro(GetOnKillAggroForRank(target.Rank));
            }

            if (OnUnitHasDied != null)
            {
                OnUnitHasDied.Invoke(target);
            }
        }

        private static int GetOnKillAggroForRank(UnitRank deadUnitRank)
        {
            // A unit that kills a Boss gains 5 aggro through AdjustAggro. Spawner ranks with Elite
            // at 3, and any unlisted rank gives 1.
            switch (deadUnitRank)
            {
                case UnitRank.Insignificant:
                    return 1;
                case UnitRank.Minion:
                    return 2;
                case UnitRank.Elite:
                    return 3;
                case UnitRank.Miniboss:
                    return 4;
                case UnitRank.Boss:
                    return 5;
                case UnitRank.Spawner:
                    return 3;
                default:
                    return 1;
            }
        }

        public static void CombatObjectWasRemovedFromGame(ICombatObject removedObject)
        {
            if (OnUnitWasRemovedFromGame != null)
            {
                OnUnitWasRemovedFromGame.Invoke(removedObject);
            }
        }

        public static void UnitEnteredSquare(ICombatObject combatObject)
        {
            // The camera is refreshed first, then a leader's move runs the group rally check, and
            // only then are subscribers told. The square passed to them is read from the object at
            // the moment of invocation.
            SimpleCameraControls.ForceCameraUpdate();

            if (combatObject.GroupStatus == GroupStatus.Leader)
            {
                UnitGroupController.RallyCheck(combatObject);
            }

            if (OnUnitEnteredSquare != null)
            {
                OnUnitEnteredSquare.Invoke(combatObject, combatObject.CurrentSquare);
            }
        }

        public static void UnitActivationHasEnded(ICombatObject combatObject)
        {
            if (OnUnitEndedActivation != null)
            {
                OnUnitEndedActivation.Invoke(combatObject);
            }
        }

        public static void UnitCalledRally(ICombatObject combatObject)
        {
            if (OnUnitCalledRally != null)
            {
                OnUnitCalledRally.Invoke(combatObject);
            }
        }

        public static void UnitGainedAggro(IUnitScript unitScript, int currentAggro)
        {
            // A null unit is dropped here, so subscribers never receive one.
            if (unitScript == null)
            {
                return;
            }

            if (OnUnitGainedAggro != null)
            {
                OnUnitGainedAggro.Invoke(unitScript, currentAggro);
            }
        }

        public static void UnitWasAssignedActionDice(ICombatObject combatObject, ActionDiceFace actionDice)
        {
            // Dice assigned to a null or invalid target are not published.
            if (combatObject == null || combatObject.IsValidTarget == false)
            {
                return;
            }

            if (OnUnitWasAssignedActionDice != null)
            {
                OnUnitWasAssignedActionDice.Invoke(combatObject, actionDice);
            }
        }
        #endregion Publishers

        /// <summary>
        /// Clears all registered events
        /// </summary>
        public static void ClearEvents()
        {
            // Setting each event to null removes every subscriber at once; publishers then raise
            // nothing until new handlers are added.
            OnUnitHasDied = null;
            OnUnitWasRemovedFromGame = null;
            OnUnitReceivedDamage = null;
            OnUnitReceivedStatusEffect = null;
            OnUnitEnteredSquare = null;
            OnUnitEndedActivation = null;
            OnUnitCalledRally = null;
            OnUnitGainedAggro = null;
            OnUnitWasAssignedActionDice = null;
        }
    }
}
