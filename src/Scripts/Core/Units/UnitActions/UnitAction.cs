/*
 * Defines the actions a unit can pick on its turn and decides whether a unit may take each one
 * now. The base class checks the action's cost against the unit's turn flags. Ability actions add
 * a check that the unit's assigned die matches the ability's casting requirement, and the end-turn
 * action is always allowed.
 */
using SolroRel.GridSystem;
using SolroRel.Combat;
using SolroRel.Abilities;

namespace SolroRel
{
	namespace Units
	{
		namespace UnitActions
		{
			public abstract class UnitAction
			{
				#region Properties
				public string Name
				{
					get { return name; }
				}
				public string Description
				{
					get { return description; }
				}
				public UnitActionType ActionType
				{
					get { return actionType; }
				}
				public ActionCost ActionCost
				{
					get { return actionCost; }
				}
				#endregion
				protected UnitActionType actionType;
				protected ActionCost actionCost;
				/// <summary>
				/// These placeholder texts are replaced by each subclass constructor.
				/// </summary>
				protected string name = "Unit Action Name";
				protected string description = "Unit Action Description";

				#region Constructor
				public UnitAction(UnitActionType actionType, ActionCost actionCost)
				{
					this.actionType = actionType;
					this.actionCost = actionCost;
				}
				#endregion
				#region Methods
				public virtual bool UnitMeetsAllRequirements(IUnitScript unit)
				{
					if (!UnitMeetsActionCost(unit))
					{
						return false;
					}
					return true;
				}

				protected bool UnitMeetsActionCost(IUnitScript unit)
				{
					// A cost that consumes the action fails once the unit has acted, and a cost
					// that consumes the move fails once it has moved. Any other cost, such as
					// ConsumesRemaining, always passes.
					switch (ActionCost)
					{
						case ActionCost.ConsumesAction:
							return !unit.PerformedActionThisTurn;
						case ActionCost.ConsumesMove:
							return !unit.MovedThisTurn;
						default:
							return true;
					}
				}
				#endregion
			}

			public class UnitAbilityAction : UnitAction
			{
				protected IAbility ability;

				#region Constructor
				public UnitAbilityAction(ActionCost actionCost, IAbility ability) :
					base(UnitActionType.AbilityAction, actionCost)
				{
					// A null ability throws here, because its name is read before anything else.
					name = ability.Name;
					this.ability = ability;
					description = ability.Description;
				}
				#endregion
				#region Properties
				public IAbility Ability
				{
					get { return ability; }
				}
				#endregion
				#region Methods
				public override bool UnitMeetsAllRequirements(IUnitScript unit)
				{
					if (!UnitMeetsActionCost(unit))
					{
						return false;
					}
					// A requirement of None lets any assigned die cast the ability; otherwise the
					// unit's assigned die must match it exactly.
					if (ability.CastingRequirement != ActionDiceFace.None && ability.CastingRequirement != unit.AssignedDice)
					{
						return false;
					}
					return true;
				}
				#endregion
			}

			public class UnitMoveAction : UnitAction
			{
				protected int movementRange;

				#region Constructor
				public UnitMoveAction(ActionCost actionCost, int movementRange) :
					base(UnitActionType.Move, actionCost)
				{
					name = "Move Action";
					this.movementRange = movementRange;
					// The movement range is written into the localized description, so a range of
					// 3 puts the number 3 at the start of the text.
					description = string.Format("{0}格移动范围。", movementRange);
				}
				#endregion
				#region Properties
				public int MovementRange
				{
					get { return movementRange; }
				}
				#endregion
			}

			public class UnitEndTurnAction : UnitAction
			{
				#region Constructor
				public UnitEndTurnAction()
					: base(UnitActionType.EndTurn, ActionCost.ConsumesRemaining)
				{
					name = "结束回合";
					description = "结束该角色的回合。";
				}
				#endregion
				#region Methods
				public override bool UnitMeetsAllRequirements(IUnitScript unit)
				{
					// The cost check is skipped, so ending the turn is allowed even after the unit
					// has moved and acted.
					return true;
				}
				#endregion
			}

			public class UnitInteractAction : UnitAction
			{
				#region Constructor
				public UnitInteractAction(ActionCost actionCost)
					: base(UnitActionType.Interact, actionCost)
				{
					name = "互动";
					description = "可以让角色同附近的物体互动。";
				}
				#endregion
			}
		}
	}
}
