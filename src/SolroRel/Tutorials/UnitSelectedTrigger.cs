/*
 * Fires a tutorial trigger when a valid-target object whose UniqueID matches the inspector hero
 * data is selected.
 */
using CharacterData.Hero;
using System;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Tutorials
{
	public class UnitSelectedTrigger : GenericTrigger
	{
		[SerializeField]
		[Header("Unit Selected Requirements")]
		private HeroSummaryData _heroSummaryData;

		public override void Activate()
		{
			SelectionController.OnUnitSelected += OnUnitSelected;
		}

		public override void Deactivate()
		{
			SelectionController.OnUnitSelected -= OnUnitSelected;
		}

		private void OnUnitSelected(ICombatObject combatObject)
		{
			// Null and invalid targets are ignored. Unlike SelectUnit, this does not require the
			// object to be a unit.
			if (combatObject == null || !combatObject.IsValidTarget) { return; }
			if (_heroSummaryData.Identifier.Equals(combatObject.UniqueID))
			{
				Trigger();
			}
		}
	}
}
