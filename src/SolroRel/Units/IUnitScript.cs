/*
 * Gives the board, the AI and the UI one contract for a unit. Seven events report stat changes,
 * death, removal, activation, selection, mouse-over and focus. Properties expose the turn flags
 * and combat numbers, and the methods fetch abilities and AI actions, report completed moves and
 * actions, and handle pick-up, facing, placement and animation.
 */
using System.Collections.Generic;
using CharacterData;
using SolroRel.Abilities;
using SolroRel.AI;
using SolroRel.FloatingTextSystem;
using UnityEngine;

namespace SolroRel.Units
{
    /// <summary>
    /// A hero or monster on the board: a combat object that moves, uses abilities and draws aggro.
    /// </summary>
    public interface IUnitScript : ICombatObject
    {
        event StatsChanged OnStatsChanged;
        event UnitHasDied OnUnitDied;
        event UnitWasRemoved OnUnitWasRemoved;
        event SetActive OnSetActive;
        event Selected OnSelected;
        event MouseOver OnMouseOver;
        event Focused WasFocused;

        Transform transform { get; }
        Transform UnitGraphicsTransform { get; }
        Vector3 WorldPos { get; }

        bool Selected { get; }
        bool MouseOver { get; }
        /// <summary>
        /// These turn flags are read-only here, and a finished move or action is reported through
        /// the Completed methods below.
        /// </summary>
        bool MovedThisTurn { get; }
        bool PerformedActionThisTurn { get; }
        bool HasActionsLeft { get; }

        int CurrentHealth { get; }
        int MaxHealth { get; }
        float HealthPercent { get; }
        int CurrentArmor { get; }
        int MaxArmor { get; }
        int BlockAmount { get; }
        int MovementRange { get; }
        int CurrentAggro { get; }

        IAbility StandardAttack { get; }

        List<IAbility> GetAbilities(AbilityTriggerType triggerType);
        List<IAbility> GetActiveAbilities(AbilityTriggerType triggerType);
        int AbilitiesThatMatchCastingRequirementCount(ActionDiceFace actionDiceFace);
        List<IAgentAction> GetAIMoveActions();
        List<IAgentAction> GetAIAimedActions();
        List<AITarget> GetAITargetPrioritiesForGoal(GoalType goalType);

        void AdjustAggro(int amount);

        /// <summary>
        /// CompletedMoveAction receives the number of squares moved, while the other three
        /// completion calls take no arguments.
        /// </summary>
        void CompletedMoveAction(int squaresMoved);
        void CompletedAbilityAction();
        void CompletedMoveActivation();
        void CompletedActionActivation();

        void PickedUp(bool playSound);
        void Dropped(bool playSound);
        void LookAt(GridPoint gridPoint);
        void SetUnitFacing(float angle);
        void SetPosition(Vector3 position);
        /// <summary>
        /// The graphics can be placed apart from the unit's own position, and both the set and the
        /// reset have an overload that also takes a time.
        /// </summary>
        void SetGraphicsPosition(Vector3 position);
        void SetGraphicsPosition(Vector3 position, float time);
        void ResetGraphicsPosition();
        void ResetGraphicsPosition(float time);
        void PlayAnimation(CharacterAnimationType animationType);
        void PlayAbilityAnimation(IAbilityComponent abilityComponent);
    }
}
