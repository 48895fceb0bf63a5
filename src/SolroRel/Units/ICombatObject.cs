/*
 * Contract for anything that takes part in combat. It carries identity, owner, allegiance, rank
 * and group membership, a square on the grid, per-round activation flags, an assigned action die
 * and status effects. Combat reaches it two ways: GenerateAttackData builds CombatActionData from
 * an ability component, which a target resolves through ResolveCombatAbilityAction along with the
 * source, or a DirectActionData goes through ResolveDirectCombatAction. Health and armor can also
 * change directly by an amount. Further calls drive its on-screen selection, focus and mouse-over
 * state.
 */
using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.DiceSystem;
using SolroRel.FloatingTextSystem;
using SolroRel.GridSystem;
using SolroRel.ItemSystems.Equipment;
using SolroRel.Targeting;
using SolroRel.UnitGroups;
using UnityEngine;

namespace SolroRel.Units
{
    public interface ICombatObject
    {
        string Name { get; }
        string DefaultName { get; }
        string UniqueID { get; }
        IPlayer Player { get; }
        GameObject GameObject { get; }
        Allegiance Allegiance { get; }
        UnitRank Rank { get; }
        GroupStatus GroupStatus { get; }
        UnitGroup UnitGroup { get; }
        
        bool Scattering { get; }

        bool CanJoinSquad { get; }
        bool CanBeRallied { get; }

        GridPoint GridPoint { get; }
        ISquareScript CurrentSquare { get; }

        bool HasActivatedThisRound { get; }
        bool ActivationInProgress { get; }
        bool Active { get; }

        ActionDiceFace AssignedDice { get; }
        bool ShowAssignedDice { get; }

        /// <summary>
        /// These three dice flags are separate, so an object may contribute dice without taking
        /// one, or the reverse.
        /// </summary>
        bool CanBeAssignedDice { get; }
        bool ContributesActionDice { get; }
        bool TakesActionDice { get; }

        bool IsValidTarget { get; }

        IFloatingTextHost TextHost { get; }

        IStatusEffectsHost Status { get; }

        void JoinGroup(UnitGroup newGroup);
        void LeaveGroup(UnitGroup groupWeAreLeaving);
        void WasPromotedToGroupLeader();

        void AssignActionDice(ActionDiceFace newActionDice);
        IActionDiceData GetDiceData();

        void ResolveCombatAbilityAction(ICombatObject source, CombatActionData attackData, AbilityAction abilityAction);
        void ResolveDirectCombatAction(ICombatObject source, DirectActionData directActionData);

        CombatActionData GenerateAttackData(IAbilityComponent abilityComponent);

        void Death();
        void DirectHealthChange(int amount);
        void DirectArmorChange(int amount);

        void OnStatChange();

        //GraphicalPresence

        void SetToActive();
        void SetToInactive();
        void Select();
        void Unselect();
        void SetMouseOver(bool mouseOver);
        void Focus();

        void SetSquare(ISquareScript squareScript);
        void ResetTurnProperties();

        void AssignTextHost(IFloatingTextHost textHost);
    }
}
