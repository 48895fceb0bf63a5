/*
 * Keeps a pool of UnitTracker components, with one active tracker per tracked unit, behind a
 * static instance set in Awake. GetUnitTrackerList gives a tracker to each valid unit whose Name
 * matches the IDs and lacks one, then returns the active trackers for those IDs. Trackers go back
 * to the pool when their unit dies or through RemoveActiveTrackers. Awake builds "Active" and
 * "Pool" parent objects, so a tracker's parent shows its current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolroRel.Units;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace SolroRel.TileObjectives.UnitTrackers {
	public class UnitTrackerController : MonoBehaviour {

		private List<UnitTracker> _unitTrackerPool = new List<UnitTracker>();
		private List<UnitTracker> _activeUnitTrackers = new List<UnitTracker>();
		Transform _poolRoot, _activeRoot;

		/// <summary>
		/// Set in Awake and cleared in OnDestroy; the most recent Awake wins.
		/// </summary>
		private static UnitTrackerController _instance = null;
		public static UnitTrackerController Instance { get { return _instance; } }

		// ---- Startup -------
		private void Awake () {
			useGUILayout = false;
			_instance = this;

			Transform trackerRoot = new GameObject ("Unit Trackers").transform;
			trackerRoot.SetParent (transform, false);
			_activeRoot = new GameObject ("Active").transform;
			_activeRoot.SetParent (trackerRoot, false);
			_poolRoot = new GameObject ("Pool").transform;
			_poolRoot.SetParent (trackerRoot, false);

			CombatEvent.CombatEvents.OnUnitHasDied += UnitHasDied;
		}

		private void Update () {
		}

		public static List<UnitTracker> GetUnitTrackerList(string[] unitIDs, bool trackingUnitsAsEnemies) {
			// With no controller in the scene, callers get an empty list instead of an error.
			if (_instance == null) return new List<UnitTracker> ();
			return _instance.GetTrackerListForUnitID (unitIDs, trackingUnitsAsEnemies);
		}

		private List<UnitTracker> GetTrackerListForUnitID(string[] unitIDs, bool trackingUnitsAsEnemies) {
			List<ICombatObject> units = UnitController.GetUnits ().Where (unit => unitIDs.Contains (unit.Name)).Where (unit => unit.IsValidTarget).Cast<ICombatObject>().ToList();
			UpdateActiveTrackers (units, trackingUnitsAsEnemies);
			// The result is a new list of every active tracker whose unit name matches, including
			// trackers created by earlier calls.
			return new List<UnitTracker>(_activeUnitTrackers.Where (tracker => unitIDs.Contains (tracker.TrackedObject.Name)).ToList ());
		}

		private void UpdateActiveTrackers(List<ICombatObject> units, bool trackingUnitsAsEnemies) {
			// Units that already have a tracker keep their earlier Setup, including its enemy
			// flag.
			List<ICombatObject> unitsWithNoActiveTracker = units.Where (unit => !_activeUnitTrackers.Any (tracker => tracker.TrackedObject == unit)).ToList ();
			foreach (ICombatObject newTarget in unitsWithNoActiveTracker) {
				var tracker = GetTrackerFromPool ();
				tracker.Setup (newTarget, trackingUnitsAsEnemies);
			}
		}

		// Clean up trackers if tracking associated objective
		public void RemoveActiveTrackers(List<ICombatObject> units) {
			foreach (ICombatObject unit in units) {
				var tracker = _activeUnitTrackers.FirstOrDefault (activeTracker => activeTracker.TrackedObject == unit);
				if (tracker != null) {
					Debug.Log (string.Format ("<color=orange>Returning unit tracker for unit - {0}</color>", unit.Name));
					ReturnTrackerToPool (tracker);
				}
			}
			Debug.Log (string.Format ("<color=orange>Unit Tracker Lists: active {0}; pooled {1}</color>", _activeUnitTrackers.Count, _unitTrackerPool.Count));
		}

		// ------- ObjectTracker Pooling System -------
		private UnitTracker GetTrackerFromPool() {
			// The pool grows by one tracker whenever it is empty and is never trimmed.
			if (_unitTrackerPool.Count == 0) {
				GameObject go = new GameObject ("Unit Tracker");
				var trackerComponent = go.AddComponent<UnitTracker> ();
				_unitTrackerPool.Add (trackerComponent);
			}

			// Pull from list
			var tracker = _unitTrackerPool [0];
			tracker.gameObject.SetActive (true);
			_unitTrackerPool.Remove (tracker);
			_activeUnitTrackers.Add (tracker);
			tracker.transform.SetParent (_activeRoot);
			return tracker;
		}
		// Good place to texture/light reset
		private void ReturnTrackerToPool(UnitTracker unitTracker) {
			// The tracker is reset before it is deactivated and reparented under the pool root.
			unitTracker.Reset ();
			unitTracker.gameObject.SetActive (false);
			_activeUnitTrackers.Remove (unitTracker);
			_unitTrackerPool.Add (unitTracker);
			unitTracker.transform.SetParent (_poolRoot);
		}


		// ---- Unit Destroyed --------
		private void UnitHasDied(ICombatObject deadUnit) {
			// Unit deaths free that unit's tracker, if it has one, for reuse.
			var tracker = _activeUnitTrackers.FirstOrDefault (activeTracker => activeTracker.TrackedObject == deadUnit);
			if (tracker != null) {
				ReturnTrackerToPool (tracker);
			}
			return;
		}

		void OnDestroy () {
			// Unsubscribing and clearing the instance keeps the static event from reaching a
			// destroyed controller.
			CombatEvent.CombatEvents.OnUnitHasDied -= UnitHasDied;
			_instance = null;
		}
	}
}
