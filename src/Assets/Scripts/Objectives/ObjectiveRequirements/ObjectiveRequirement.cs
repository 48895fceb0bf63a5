/*
 * Objective requirements are driven by a state switch. Setting the state to Active enables a
 * requirement, any other state disables it, and the parent objective is told of the change
 * afterwards. The interact-based kind enables its interactable objects and listens for unit
 * interactions. The unit-based kind listens for deaths and spawns. It also keeps a running list of
 * live units and spawn points whose names match its target IDs. An enabled flag guards both kinds,
 * so repeated Enable or Disable calls do not double or drop event subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SolroRel.TileObjectives
{
	public abstract class ObjectiveRequirement
	{
		protected TileObjective parentObjective;

		protected bool enabled;

		protected string baseDisplayText = "Base Display Text";

		private ObjectiveState _currentState;
		public ObjectiveState CurrentState { get { return _currentState; } }

		public abstract string DisplayText { get; }

		public ObjectiveRequirement(ObjectiveRequirementData data, TileObjective parentObjective)
		{
			this.parentObjective = parentObjective;

			this.baseDisplayText = data.BaseDisplayText;

			// Validate runs inside the base constructor, before any derived constructor body. The
			// implementations shown therefore read the data argument rather than derived fields.
			Validate(data);
		}

		public void SetRequirementState(ObjectiveState newState)
		{
			// Setting the current state again does nothing and does not notify the parent.
			// _currentState starts at the enum's default value.
			if (newState == _currentState)
				return;

			_currentState = newState;

			if (_currentState == ObjectiveState.Active)
				Enable();
			else
				Disable();

			// The parent is notified only after Enable or Disable has run, so it sees the
			// requirement already switched.
			this.parentObjective.RequirementStateChanged(this);
		}

		protected abstract void Validate(ObjectiveRequirementData data);

		protected abstract void Enable();
		protected abstract void Disable();

		public virtual void TickRoundCount()
		{

		}

		/// <summary>
		/// By default a requirement cannot be reset and only logs a warning.
		/// </summary>
		public virtual void Reset()
		{
			Debug.LogWarning(string.Format("Warning! Objective requirement of type {0} cannot be reset!", GetType()));
		}

		public virtual void HighlightObjective(bool highlight)
		{

		}

		public virtual void FocusObjective()
		{

		}
	}

	namespace RuntimeClasses
	{
		public abstract class InteractObjectiveRequirement : ObjectiveRequirement
		{
			protected List<InteractableObjects.InteractableObjectScript> interactableObjects = new List<InteractableObjects.InteractableObjectScript>();

			public InteractObjectiveRequirement(ObjectiveRequirementData data, TileObjective parentObjective) : base(data, parentObjective)
			{
				// The data list is copied and null entries are removed, so later loops need no
				// null checks. Each remaining object is then given the parent objective for its
				// display text.
				interactableObjects = new List<InteractableObjects.InteractableObjectScript>(data.InteractableObjects);

				interactableObjects = interactableObjects.Where(interactableObject => interactableObject != null).ToList();

				foreach (InteractableObjects.InteractableObjectScript interactableObject in interactableObjects)
				{
					interactableObject.SetDisplayText(parentObjective);
				}
			}

			protected override void Validate(ObjectiveRequirementData data)
			{
				// An empty list only logs a warning. Construction carries on, and the requirement
				// then has nothing to enable.
				if (data.InteractableObjects.Count == 0)
				{
					Debug.LogWarning(string.Format("Warning! InteractWithObjects ({0}) for objective {1} either has no assigned interactable objects!",
						DisplayText,
						parentObjective.ObjectiveName));

					return;
				}
			}

			protected override void Enable()
			{
				if (enabled)
					return;

				enabled = true;

				foreach (InteractableObjects.InteractableObjectScript interactableObject in interactableObjects)
				{
					interactableObject.Enable();
				}

				// The handler is added once per enable because of the enabled guard, and Disable
				// removes the same handler.
				LevelObjectivesController.OnUnitInteractedWithObject += UnitInteractedWithObject;
			}

			protected override void Disable()
			{
				if (!enabled)
					return;

				enabled = false;

				foreach (InteractableObjects.InteractableObjectScript interactableObject in interactableObjects)
				{
					interactableObject.Disable();
				}

				LevelObjectivesController.OnUnitInteractedWithObject -= UnitInteractedWithObject;
			}

			protected abstract void UnitInteractedWithObject(Units.IUnitScript unit, InteractableObjects.InteractableObjectScript interactableObject);

			public override void HighlightObjective(bool highlight)
			{
				// Hidden or inactive requirements never highlight.
				if (!enabled || parentObjective.Hidden)
					return;

				foreach (InteractableObjects.InteractableObjectScript interactableObject in interactableObjects)
				{
					interactableObject.SetForceHighlight(highlight);
				}
			}

			public override void FocusObjective()
			{
				if (interactableObjects.Count > 0)
					CameraSystem.SimpleCameraControls.SetFollowPosition(interactableObjects[Random.Range(0, interactableObjects.Count)].transform.position);
			}
		}

		public abstract class UnitObjectiveRequirement : ObjectiveRequirement
		{
			protected string[] unitTargetIDs = new string[0];
			protected List<Units.ICombatObject> runningTargetList = new List<Units.ICombatObject>();

			/// <summary>
			/// This flag is passed to the tracker lookup and to unit highlighting.
			/// </summary>
			protected bool trackingUnitsAsEnemies = true;

			public UnitObjectiveRequirement(ObjectiveRequirementData data, TileObjective parentObjective) : base(data, parentObjective)
			{
				unitTargetIDs = data.TargetIDs;
			}

			protected override void Validate(ObjectiveRequirementData data)
			{
				// The check fails on an empty ID array or when the first ID is "None". It only
				// warns.
				if (data.TargetIDs.Length == 0 || data.TargetIDs[0].Equals("None"))
				{
					Debug.LogWarning(string.Format("Warning! Unit Objective ({0}) for objective {1} has an invalid unitTargetIDs!",
						DisplayText,
						parentObjective.ObjectiveName));

					return;
				}
			}

			protected override void Enable()
			{
				if (enabled)
					return;

				enabled = true;

				CombatEvent.CombatEvents.OnUnitHasDied += UnitHasDied;
				Units.UnitController.OnUnitHasSpawned += UnitHasSpawned;

				// The list is built only after enabled is set, because UpdateRunningTargetList
				// returns early while disabled.
				UpdateRunningTargetList();
			}

			protected override void Disable()
			{
				if (!enabled)
					return;

				enabled = false;

				CombatEvent.CombatEvents.OnUnitHasDied -= UnitHasDied;
				Units.UnitController.OnUnitHasSpawned -= UnitHasSpawned;

				ClearRunningTargetList();
			}

			protected abstract void UnitHasDied(Units.ICombatObject deadUnit);
			protected abstract void UnitHasSpawned(Units.ICombatObject spawnedUnit);

			protected void UpdateRunningTargetList()
			{
				if (!enabled)
					return;

				// Each rebuild replaces the list. It holds valid-target units matched by
				// DefaultName, followed by valid-target spawn points matched by Name.
				runningTargetList = new List<Units.ICombatObject>(Units.UnitController.GetUnits()
					.Where(unit => unit.IsValidTarget)
					.Where(unit => unitTargetIDs.Contains(unit.DefaultName))
					.Cast<Units.ICombatObject>().ToList());

				runningTargetList.AddRange(new List<Units.ICombatObject>(Units.SpawnPointController.GetSpawnPoints()
					.Where(unit => unit.IsValidTarget)
					.Where(unit => unitTargetIDs.Contains(unit.Name))
					.Cast<Units.ICombatObject>().ToList()));

				// Trackers get display text only for visible objectives.
				if (!parentObjective.Hidden)
				{
					List<UnitTracker> unitTrackers = UnitTrackers.UnitTrackerController.GetUnitTrackerList(unitTargetIDs, trackingUnitsAsEnemies);

					foreach (UnitTracker unitTracker in unitTrackers)
						unitTracker.SetDisplayText(parentObjective);
				}
			}

			protected void ClearRunningTargetList()
			{
				// Trackers for the current targets are removed before the list is emptied.
				// Clearing first would leave them active.
				UnitTrackers.UnitTrackerController.Instance.RemoveActiveTrackers(runningTargetList);

				runningTargetList = new List<Units.ICombatObject>();
			}

			public override void HighlightObjective(bool highlight)
			{
				if (!enabled || parentObjective.Hidden)
					return;

				if (highlight)
				{
					foreach (Units.ICombatObject unit in runningTargetList)
					{
						// No tracker is passed here, so each target is highlighted directly.
						ObjectiveHighlightController.HighlightUnit(null, unit, trackingUnitsAsEnemies);
					}
				}
				else
				{
					// Turning highlight off hides every objective highlight, not just this
					// requirement's.
					ObjectiveHighlightController.HideAll();
				}
			}

			public override void FocusObjective()
			{
				if (runningTargetList.Count > 0)
					CameraSystem.SimpleCameraControls.SetFollowPosition(runningTargetList[Random.Range(0, runningTargetList.Count)].CurrentSquare.WorldPos);
			}
		}
	}
}
