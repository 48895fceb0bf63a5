using SolroRel.Units;

namespace SolroRel.TileObjectives.RuntimeClasses {

	/// <summary>
	/// Completed once no unit of the target types is left on the board, those spawned later included.
	/// </summary>
	public class KillAllOfType : UnitObjectiveRequirement {

		public KillAllOfType(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
		}

		public override string DisplayText {
			get { return string.Format ("{0} ({1})", baseDisplayText, runningTargetList.Count); }
		}

		protected override void UnitHasDied(ICombatObject deadUnit) {
			if (deadUnit == null || !runningTargetList.Contains (deadUnit)) return;
			runningTargetList.Remove (deadUnit);
			UpdateRunningTargetList();
			parentObjective.StateChanged();
			if (runningTargetList.Count == 0) {
				SetRequirementState(ObjectiveState.Completed);
			}
		}

		protected override void UnitHasSpawned(ICombatObject spawnedUnit) {
			if (spawnedUnit == null) return;
			UpdateRunningTargetList();
			parentObjective.StateChanged();
		}
	}
}
