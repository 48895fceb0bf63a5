/*
 * Implements the concrete objective requirements, which listen to combat events while enabled and
 * move a count toward a threshold or round limit before calling SetRequirementState to complete or
 * fail. Zone requirements share ZoneObjectiveRequirement, which turns its zone scripts on and off
 * along with the requirement and routes OnUnitEnteredSquare to each subclass. Unit requirements
 * work from the inherited runningTargetList. Timed requirements depend on TickRoundCount being
 * called once per round. Any change the player can see is reported through
 * parentObjective.StateChanged, and the enabled flag guards Enable and Disable so that repeated
 * calls never subscribe a handler twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolroRel.InteractableObjects;
using SolroRel.TileObjectives.UnitTrackers;
using SolroRel.Units;
using UnityEngine;


namespace SolroRel.TileObjectives.RuntimeClasses {

	/// <summary>
	/// Base for requirements tied to map zones; subclasses decide what a unit entering a square
	/// means, and the base keeps that handler subscribed only while enabled.
	/// </summary>
	public abstract class ZoneObjectiveRequirement: ObjectiveRequirement {
		protected List<ZoneScript> zoneScripts = new List<ZoneScript> ();

		protected abstract void UnitEnteredSquare(ICombatObject unit, ISquareScript squareScript);

		public ZoneObjectiveRequirement(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
			// The list is copied from the data, and every zone is given the parent objective so it
			// can show the objective's text.
			zoneScripts = new List<ZoneScript> (data.ZoneScripts);
			foreach (ZoneScript zone in zoneScripts) {
				zone.SetDisplayText (parentObjective);
			}
		}

		/// <summary>
		/// Checks the data's zones, not the copied list; it stops and warns once at the first null
		/// zone, missing Zone or zone with no grid points, and only logs without throwing.
		/// </summary>
		protected override void Validate(ObjectiveRequirementData data) {
			foreach (var zone in data.ZoneScripts) {
				if (zone == null || zone.Zone== null || zone.Zone.GridPoints.Count == 0) {
					Debug.LogWarning(string.Format("Warning! Zone Objective ({0}) for objective {1} either has one or more invalid zone scripts!", DisplayText, parentObjective.ObjectiveName));
					return;
				}
			}
		}

		protected override void Enable() {
			if (enabled) return;
			enabled = true;
			foreach (var zone in zoneScripts) {
				zone.Enable ();
			}
			// Zones are enabled before the event hookup, so they are already active when the first
			// entry event arrives.
			CombatEvent.CombatEvents.OnUnitEnteredSquare += UnitEnteredSquare;
		}

		protected override void Disable() {
			if (!enabled) return;
			enabled = false;
			foreach (var zone in zoneScripts) {
				zone.Disable ();
			}
			CombatEvent.CombatEvents.OnUnitEnteredSquare -= UnitEnteredSquare;
		}

		public override void HighlightObjective(bool highlight) {
			// Disabled requirements and hidden objectives never highlight their zones.
			if (!enabled || parentObjective.Hidden) return;
			foreach (var zone in zoneScripts) {
				zone.SetForceHighlight (highlight);
			}
		}

		public override void FocusObjective() {
			if (zoneScripts.Count > 0) {
				// Random.Range with ints excludes the upper bound, so with 3 zones the camera
				// centres on zone 0, 1 or 2.
				CameraSystem.SimpleCameraControls.SetFollowPosition (zoneScripts[UnityEngine.Random.Range(0, zoneScripts.Count)].Zone.CenterPos);
			}
		}
	}


///////////
	public class DefendNumberOfType : UnitObjectiveRequirement {
		int _livingCount;
		int _failThreshold;

		/// <summary>
		/// ObjectiveThreshold here is the minimum number of tracked units that must stay alive, and
		/// the tracked units are flagged as not enemies for the base class.
		/// </summary>
		public DefendNumberOfType(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
			_failThreshold = data.ObjectiveThreshold;
			trackingUnitsAsEnemies = false;
		}

		public override string DisplayText {
			get { return string.Format ("{0} ({1}/{2})", baseDisplayText, _livingCount, _failThreshold); }
		}

		protected override void Enable() {
			if (enabled) return;
			enabled = true;
			CombatEvent.CombatEvents.OnUnitHasDied += UnitHasDied;
			// The living count is taken from the refreshed list at enable time; with 4 tracked
			// units and a threshold of 3, one death leaves 3 and the requirement holds, while a
			// second leaves 2 and it fails.
			UpdateRunningTargetList ();
			_livingCount = runningTargetList.Count;
		}

		protected override void Disable() {
			if (!enabled) return;
			enabled = false;
			CombatEvent.CombatEvents.OnUnitHasDied -= UnitHasDied;
		}

		// If target is killed, refresh lists and updated Living Count; if living count falls below threshhold, set status to failed
		protected override void UnitHasDied(ICombatObject deadUnit) {
			if (deadUnit == null) return;
			// Deaths of units that are not tracked are ignored.
			if (runningTargetList.Contains (deadUnit)) {
				UpdateRunningTargetList ();
				int oldLivingCount = _livingCount;
				_livingCount = runningTargetList.Count;
				if (_livingCount < oldLivingCount) {// Only fire for kills actually registered by the objective, and those
					parentObjective.StateChanged();// that are recognized by UpdateRunningTargetList above...
				}
				// The fail check runs on every tracked death, even when the refreshed count did
				// not drop.
				if (_livingCount < _failThreshold) {
					SetRequirementState(ObjectiveState.Failed);
				}
			}
		}

		/// <summary>
		/// A spawn can raise the living count, but it does not notify the parent objective.
		/// </summary>
		protected override void UnitHasSpawned(ICombatObject spawnedUnit) {
			if (spawnedUnit == null) return;
			UpdateRunningTargetList ();
			_livingCount = runningTargetList.Count;
		}
	}


///////////
	public class HeroPartyInZone : ZoneObjectiveRequirement {
		int _requiredHeroCount, _heroesInZoneCount;

		public HeroPartyInZone(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
			_requiredHeroCount = data.ObjectiveThreshold;
		}

		public override string DisplayText {
			// The "(n/m)" suffix appears only when a required hero count is set.
			get {return string.Format ("{0}{1}", baseDisplayText, 
				(_requiredHeroCount > 0?string.Format("({0}/{1})", _heroesInZoneCount, _requiredHeroCount):string.Empty));}
		}

		protected override void UnitEnteredSquare(ICombatObject unit, ISquareScript squareScript) {
			if (unit == null || unit.IsValidTarget == false || unit.Rank != UnitRank.Hero) {
				return;
			}
			// Any valid hero entering any square, inside or outside the zones, starts a full
			// recount of valid heroes from scratch.
			List<IUnitScript> heroes = new List<IUnitScript> (UnitController.GetUnitsOfAllegiance (Allegiance.Heroes).Where (item => item.Rank == UnitRank.Hero).Where (item => item.IsValidTarget));
			// Grid points from all zones are merged into one list; points shared by overlapping
			// zones appear more than once.
			List<GridPoint> zoneGridPoints = new List<GridPoint> (zoneScripts.SelectMany(item => item.Zone.GridPoints).ToList ());
			int oldHeroInZoneCount = _heroesInZoneCount;
			_heroesInZoneCount = 0;
			foreach (IUnitScript hero in heroes) {
				if (zoneGridPoints.Contains (hero.GridPoint)) {
					_heroesInZoneCount++;
				}
			}
			if (_heroesInZoneCount != oldHeroInZoneCount) {
				parentObjective.StateChanged();
			}
			// With a threshold, that many heroes must be in the zones. Without one, either every
			// valid hero is inside or the heroes fill at least as many points as the zones have;
			// for example, 4 heroes and a 2-point zone complete once 2 heroes stand in it. Nothing
			// here reverts completion when heroes leave.
			if (_requiredHeroCount > 0) {
				if (_heroesInZoneCount >= _requiredHeroCount) {
					SetRequirementState(ObjectiveState.Completed);
				}
			} else if (_heroesInZoneCount == heroes.Count || _heroesInZoneCount >= zoneGridPoints.Count) {
				SetRequirementState(ObjectiveState.Completed);
			}
		}
	}


///////////
	public class HeroPartyInZoneTimed : ZoneObjectiveRequirement {
		int _requiredHeroCount, _heroesInZoneCount;
		int _roundLimit, _roundCount;

		public HeroPartyInZoneTimed(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
			_requiredHeroCount = data.ObjectiveThreshold;
			_roundLimit = data.RoundLimit;
		}

		public override string DisplayText {
			// Argument {2} is the number of rounds remaining, so a limit of 5 after 2 ticks shows
			// 3.
			get {return string.Format ("{0} within <b>{2}</b> rounds. {1}", 
				baseDisplayText, 
				(_requiredHeroCount > 0?string.Format("({0}/{1})", _heroesInZoneCount, _requiredHeroCount):string.Empty),
				_roundLimit - _roundCount);}
		}

		protected override void UnitEnteredSquare(ICombatObject unit, ISquareScript squareScript) {
			if (unit == null || unit.IsValidTarget == false || unit.Rank != UnitRank.Hero) {
				return;
			}
			List<IUnitScript> heroes = new List<IUnitScript> (UnitController.GetUnitsOfAllegiance (Allegiance.Heroes).Where (item => item.Rank == UnitRank.Hero).Where (item => item.IsValidTarget));
			List<GridPoint> zoneGridPoints = new List<GridPoint> (zoneScripts.SelectMany(item => item.Zone.GridPoints).ToList ());
			int oldHeroInZoneCount = _heroesInZoneCount;
			_heroesInZoneCount = 0;
			foreach (IUnitScript hero in heroes) {
				if (zoneGridPoints.Contains (hero.GridPoint)) {
					_heroesInZoneCount++;
				}
			}
			if (_heroesInZoneCount != oldHeroInZoneCount) {
				parentObjective.StateChanged();
			}
			if (_requiredHeroCount > 0) {
				if (_heroesInZoneCount >= _requiredHeroCount) {
					SetRequirementState(ObjectiveState.Completed);
				}
			} else if (_heroesInZoneCount == heroes.Count || _heroesInZoneCount >= zoneGridPoints.Count) {
				SetRequirementState(ObjectiveState.Completed);
			}
		}

		public override void TickRoundCount() {
			// Ticks only count while the requirement is active; with a limit of 3, the third tick
			// fails it.
			if (CurrentState != ObjectiveState.Active) return;
			_roundCount++;
			if (_roundCount >= _roundLimit) {
				SetRequirementState(ObjectiveState.Failed);
			}
			// Notified after the state change, so the displayed rounds remaining stays current.
			parentObjective.StateChanged();
		}

		public override void Reset() {
			// Only the round count is cleared; the hero count stays and the parent is not
			// notified.
			_roundCount = 0;
		}
	}


///////////
	public class InteractWithObjects : InteractObjectiveRequirement {
		int _interactionCount, _interactionThreshold;

		public InteractWithObjects(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
			_interactionCount = 0;
			_interactionThreshold = data.ObjectiveThreshold;
		}

		public override string DisplayText {
			get { return string.Format ("{0} ({1}/{2})", baseDisplayText, _interactionCount, _interactionThreshold); }
		}

		/// <summary>
		/// Each interaction by a valid hero with a listed object counts, including repeats on the
		/// same object.
		/// </summary>
		protected override void UnitInteractedWithObject(IUnitScript unit, InteractableObjectScript interactableObject) {
			if (unit == null || unit.IsValidTarget == false || unit.Rank != UnitRank.Hero) {
				return;
			}
			if (interactableObjects.Contains (interactableObject) == false) return;
			_interactionCount++;
			// The count is capped at the threshold so the display never reads past it, for example
			// 3/3.
			if (_interactionCount > _interactionThreshold) {
				_interactionCount = _interactionThreshold;
			}
			parentObjective.StateChanged();
			if (_interactionCount >= _interactionThreshold) {
				SetRequirementState(ObjectiveState.Completed);
			}
		}

		public override void Reset() {
			_interactionCount = 0;
			parentObjective.StateChanged();
		}
	}


///////////
	public class InteractWithObjectsTimed : InteractObjectiveRequirement {
		int _interactionCount, _interactionThreshold;
		int _roundLimit, _roundCount;

		public InteractWithObjectsTimed(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
			_interactionCount = 0;
			_interactionThreshold = data.ObjectiveThreshold;
			_roundLimit = data.RoundLimit;
		}

		public override string DisplayText {
			get { return string.Format ("{0} within <b>{3}</b> rounds. ({1}/{2})", baseDisplayText, _interactionCount, _interactionThreshold, _roundLimit - _roundCount); }
		}

		/// <summary>
		/// Same counting and capping as InteractWithObjects, with a round limit added.
		/// </summary>
		protected override void UnitInteractedWithObject(IUnitScript unit, InteractableObjectScript interactableObject) {
			if (unit == null || unit.IsValidTarget == false || unit.Rank != UnitRank.Hero) {
				return;
			}
			if (interactableObjects.Contains (interactableObject) == false) return;
			_interactionCount++;
			if (_interactionCount > _interactionThreshold) {
				_interactionCount = _interactionThreshold;
			}
			parentObjective.StateChanged();
			if (_interactionCount >= _interactionThreshold) {
				SetRequirementState(ObjectiveState.Completed);
			}
		}

		public override void TickRoundCount() {
			if (CurrentState != ObjectiveState.Active) return;
			_roundCount++;
			// Reaching the round limit fails the requirement, even if interactions are still
			// missing.
			if (_roundCount >= _roundLimit) {
				SetRequirementState(ObjectiveState.Failed);
			}
			parentObjective.StateChanged();
		}

		/// <summary>
		/// Clears both counters and refreshes the display.
		/// </summary>
		public override void Reset() {
			_interactionCount = 0;
			_roundCount = 0;
			parentObjective.StateChanged();
		}
	}


///////////
	public class KillAll : UnitObjectiveRequirement {
		/// <summary>
		/// Allegiance whose remaining units must all die.
		/// </summary>
		Allegiance allegianceToKill;

		public KillAll(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
			allegianceToKill = data.AllegianceRequirement;
		}
		public override string DisplayText {
			get { return string.Format ("{0}", baseDisplayText); }
		}

		/// <summary>
		/// NotSet is only reported with a warning; the requirement is still built.
		/// </summary>
		protected override void Validate(ObjectiveRequirementData data) {
			if (data.AllegianceRequirement == Allegiance.NotSet) {
				Debug.LogWarning (string.Format ("Warning! KillAll ({0}) for objective {1} has an invalid allegiance of {2}!", DisplayText, parentObjective.ObjectiveName, data.AllegianceRequirement));
				return;
			}
		}

		/// <summary>
		/// Only death events are subscribed; spawns do not affect this requirement.
		/// </summary>
		protected override void Enable() {
			if (enabled) return;
			enabled = true;
			CombatEvent.CombatEvents.OnUnitHasDied += UnitHasDied;
		}

		protected override void Disable() {
			if (!enabled) return;
			enabled = false;
			CombatEvent.CombatEvents.OnUnitHasDied -= UnitHasDied;
		}

		protected override void UnitHasDied(ICombatObject deadUnit) {
			if (deadUnit == null || deadUnit.Allegiance != allegianceToKill) return;
			// After each matching death, the remaining units of that allegiance are counted again,
			// and the requirement completes when none are left.
			int enemyCount = UnitController.GetUnitsOfAllegiance (allegianceToKill).Count;
			if (enemyCount == 0) {
				SetRequirementState(ObjectiveState.Completed);
			}
		}

		protected override void UnitHasSpawned(ICombatObject spawnedUnit) {
			return;
		}
	}


///////////
	public class KillNumberOfType : UnitObjectiveRequirement {
		int _killCount, _killThreshold;

		public KillNumberOfType(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
			_killThreshold = data.ObjectiveThreshold;
		}

		public override string DisplayText {
			get { return string.Format ("{0} ({1}/{2})", baseDisplayText, _killCount, _killThreshold); }
		}

		// If target is killed, increment count and refresh list in case of group enemy spawn
		protected override void UnitHasDied(ICombatObject deadUnit) {
			if (deadUnit == null) return;
			if (runningTargetList.Contains (deadUnit)) {
				_killCount++;
				if (_killCount > _killThreshold) {
					_killCount = _killThreshold;
				}
				parentObjective.StateChanged();
				Debug.Log(string.Format("kill {0} units of type {1}: kill count {2}", _killThreshold, deadUnit.Name, _killCount));
				if (_killCount >= _killThreshold) {
					SetRequirementState(ObjectiveState.Completed);
				}
				// The list is refreshed after the membership check, so the dead unit is matched
				// against the list as it stood before the death.
				UpdateRunningTargetList();
			}
		}
		/// <summary>
		/// A spawn refreshes the target list so that newly spawned units of the tracked types can
		/// count.
		/// </summary>
		protected override void UnitHasSpawned(ICombatObject spawnedUnit) {
			if (spawnedUnit == null) return;
			UpdateRunningTargetList();
		}

		public override void Reset() {
			_killCount = 0;
			parentObjective.StateChanged();
		}
	}


///////////
	public class RoundCountdown : ObjectiveRequirement {
		int _roundLimit, _roundCount;

		public RoundCountdown(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
			_roundLimit = data.RoundLimit;
		}

		public override string DisplayText {
			get { return string.Format ("{0} ({1}/{2})", baseDisplayText, _roundCount, _roundLimit); }
		}

		protected override void Validate(ObjectiveRequirementData data) {
			if (data.RoundLimit < 1) {
				Debug.LogWarning(string.Format("Warning! RoundCountdown ({0}) for objective {1} round limit is less than 1!", DisplayText, parentObjective.ObjectiveName));
				return;
			}
		}

		protected override void Enable() {
			if (enabled) return;
			enabled = true;
		}

		protected override void Disable() {
			if (!enabled) return;
			enabled = false;
		}

		/// <summary>
		/// Unlike the timed requirements, reaching the limit here completes the requirement; with a
		/// limit of 2, the second active tick completes it.
		/// </summary>
		public override void TickRoundCount() {
			if (CurrentState != ObjectiveState.Active) return;
			_roundCount++;
			if (_roundCount >= _roundLimit) {
				SetRequirementState(ObjectiveState.Completed);
			}
			parentObjective.StateChanged();
		}

		public override void Reset() {
			_roundCount = 0;
			parentObjective.StateChanged();
		}
	}


///////////
	public class UnitTypeInZone : ZoneObjectiveRequirement {
		/// <summary>
		/// Threshold of distinct units that must reach the zones, plus the action to take once each
		/// is counted.
		/// </summary>
		int _requiredUnitCount;
		OnCountBehaviour _onCountBehaviour;
		string[] _validUnitIDs = new string[0];
		/// <summary>
		/// Each unit is counted at most once, and it stays counted even after leaving the zone.
		/// </summary>
		List<ICombatObject> _countedUnits = new List<ICombatObject> ();

		public UnitTypeInZone(ObjectiveRequirementData data, TileObjective parentObjective) : base (data, parentObjective) {
			_requiredUnitCount = data.ObjectiveThreshold;
			_validUnitIDs = data.TargetIDs;
			_onCountBehaviour = data.OnCountBehaviour;
		}

		public override string DisplayText {
			get {return string.Format ("{0}{1}", baseDisplayText, 
				(_requiredUnitCount > 0?string.Format("({0}/{1})", _countedUnits.Count, _requiredUnitCount):string.Empty));}
		}

		protected override void UnitEnteredSquare(ICombatObject unit, ISquareScript squareScript) {
			// Only valid units whose Name is in TargetIDs and that are not yet counted are
			// considered.
			if (unit == null || unit.IsValidTarget == false || !_validUnitIDs.Contains (unit.Name) || _countedUnits.Contains(unit)) {
				return;
			}
			List<GridPoint> zoneGridPoints = new List<GridPoint> (zoneScripts.SelectMany(item => item.Zone.GridPoints).ToList ());
			if (zoneGridPoints.Contains (unit.GridPoint)) {
				_countedUnits.Add (unit);
				parentObjective.StateChanged ();
				// Completion is checked before any removal, so a unit removed on counting still
				// counts.
				if (_countedUnits.Count >= _requiredUnitCount) {
					SetRequirementState (ObjectiveState.Completed);
				}
				// With DestroyUnit, a counted unit that is a UnitScript is taken off the map.
				if (_onCountBehaviour == OnCountBehaviour.DestroyUnit && unit is UnitScript) {
					(unit as UnitScript).RemoveUnit ();
				}
			}
		}

		public override void Reset() {
			// The counted list is replaced, but the parent is not notified.
			_countedUnits = new List<ICombatObject> ();
		}
	}
}
