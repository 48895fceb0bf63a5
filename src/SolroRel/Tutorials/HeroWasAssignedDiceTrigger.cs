/*
 * Fires a tutorial trigger when an action die is assigned to a Heroes unit and the die face equals
 * the face chosen in the inspector.
 */
using SolroRel.CombatEvent;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Tutorials
{
    public class HeroWasAssignedDiceTrigger : GenericTrigger
	{
		[SerializeField]
		[Header("Target Dice Type")]
		private ActionDiceFace _targetDiceFace;

		public override void Activate()
		{
			CombatEvents.OnUnitWasAssignedActionDice += OnUnitWasAssignedActionDice;
		}

		public override void Deactivate()
		{
			CombatEvents.OnUnitWasAssignedActionDice -= OnUnitWasAssignedActionDice;
		}

		private void OnUnitWasAssignedActionDice(ICombatObject combatObject, ActionDiceFace actionDice)
		{
			// Null units are dropped before the allegiance check.
			if (combatObject == null) { return; }

			if (combatObject.Allegiance == Allegiance.Heroes && actionDice == _targetDiceFace)
			{
				Trigger();
			}
		}
	}
}
