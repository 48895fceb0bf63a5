/*
 * A tutorial slide that completes once the player selects the hero named by the inspector data.
 * Activate resolves that hero's unit by UniqueID and listens for selections. Mouse hover over the
 * unit's square and a primary click together select the unit directly, because this slide sets
 * allowInputCascade off.
 */
using SolroRel.CombatEvent;
using SolroRel.Units;
using System.Linq;
using UnityEngine;
using CharacterData.Hero;

namespace SolroRel.Tutorials
{
	public class SelectUnit : TutorialSlide
	{
		[Header("Select Unit Properties")]
		[SerializeField]
		private HeroSummaryData _heroSummaryData;

		/// <summary>
		/// Resolved in Activate. It stays null if no unit matches, and then the slide cannot be
		/// completed by clicking.
		/// </summary>
		private ICombatObject _targetUnit;

		/// <summary>
		/// Updated by UpdateMouseOverSquare and read by MousePrimaryPressed.
		/// </summary>
		private bool _mouseOverTargetUnit;

		public override void Activate()
		{
			base.Activate();

			allowInputCascade = false;

			// Units are matched by comparing UniqueID with the hero data Identifier. The first
			// match wins.
			_targetUnit = UnitController.GetUnits().FirstOrDefault(unit => unit.UniqueID.Equals(_heroSummaryData.Identifier));
			if (_targetUnit == null)
			{
				Debug.LogWarning($"警告！{name}无法找到与{_heroSummaryData.DefaultName}名字匹配的单位，代表着无法完成教程！");
			}

			SelectionController.OnUnitSelected += OnUnitSelected;
		}

		public override void Deactivate()
		{
			base.Deactivate();

			SelectionController.OnUnitSelected -= OnUnitSelected;
		}

		private void OnUnitSelected(ICombatObject combatObject)
		{
			// Only valid-target objects that are units count. Selecting any other object, or an
			// invalid target, leaves the slide open.
			if (combatObject == null || !combatObject.IsValidTarget || !(combatObject is IUnitScript)) { return; }

			if (_heroSummaryData.Identifier.Equals(combatObject.UniqueID))
			{
				Completed();
			}
		}

		public override void UpdateMouseOverSquare(ISquareScript squareScript)
		{
			if (squareScript == null) { return; }

			// The flag is cleared on every non-null hover. A null square returns early and keeps
			// the previous value.
			_mouseOverTargetUnit = false;

			if (squareScript.IsOccupiedByUnit && squareScript.OccupyingObject.UniqueID.Equals(_heroSummaryData.Identifier))
			{
				_mouseOverTargetUnit = true;
			}
		}

		public override void MousePrimaryPressed()
		{
			if (_mouseOverTargetUnit)
			{
				// This selection raises OnUnitSelected, which then completes the slide through the
				// handler above.
				SelectionController.SelectUnit(_targetUnit, true);
			}
		}
	}
}
