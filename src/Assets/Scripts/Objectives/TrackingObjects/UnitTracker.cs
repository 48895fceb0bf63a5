/*
 * A unit tracker is an objective object bound to one combat object. Its mouse-over zone is that
 * object's grid point. Setup enables and renames the tracker when given an object, or disables it
 * when given null. Reset returns it to that idle state and clears its display text.
 */
using UnityEngine;
using SolroRel.Units;
using SolroRel.UI;
using System.Collections.Generic;

namespace SolroRel.TileObjectives
{
	public class UnitTracker : ObjectiveObject
	{
		protected ICombatObject trackedObject;
		private bool _trackingUnitAsEnemy = true;

		/// <summary>
		/// With nothing tracked, the zone is empty.
		/// </summary>
		protected override List<GridPoint> MouseOverZone { get { return trackedObject != null ? new List<GridPoint>{trackedObject.GridPoint} : new List<GridPoint>(); } }

		public ICombatObject TrackedObject { get { return trackedObject; } }

		public void Setup(ICombatObject trackedObject, bool trackingUnitAsEnemy)
		{
			this.trackedObject = trackedObject;
			_trackingUnitAsEnemy = trackingUnitAsEnemy;

			if (trackedObject != null)
			{
				Enable();
				name = string.Format("{0} Tracker", trackedObject.Name);
			}
			else
			{
				Disable();
				name = "Unit Tracker";
			}
		}

		protected override void HighlightObject()
		{
			// The flag blocks repeat highlight calls until it is cleared.
			if (highlightingObject)
				return;

			highlightingObject = true;

			ObjectiveHighlightController.HighlightUnit(this, trackedObject, _trackingUnitAsEnemy);
		}

		protected override void DiplayTooltip()
		{
			if (displayingTooltip)
				return;

			displayingTooltip = true;

			// The flag is set even without a display text object, so no tooltip is shown until the
			// flag is cleared.
			if (displayTextObject != null)
				Tooltips.ShowObjectiveTooltip(displayTextObject.DisplayText);
		}

		public void Reset()
		{
			// Passing null disables the tracker and restores the name "Unit Tracker".
			Setup(null, false);
			SetDisplayText(null);
		}
	}
}
