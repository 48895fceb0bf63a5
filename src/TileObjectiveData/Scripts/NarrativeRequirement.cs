namespace SolroRel.TileObjectives.RuntimeClasses {

	/// <summary>
	/// A requirement that the story completes: it watches nothing on the board, and the level objectives controller
	/// sets its objective's state.
	/// </summary>
	public class NarrativeRequirement : ObjectiveRequirement {

		public NarrativeRequirement(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
		}

		public override string DisplayText {
			get { return baseDisplayText; }
		}

		protected override void Validate(ObjectiveRequirementData data) {
		}

		protected override void Enable() {
			enabled = true;
		}

		protected override void Disable() {
			enabled = false;
		}
	}
}
