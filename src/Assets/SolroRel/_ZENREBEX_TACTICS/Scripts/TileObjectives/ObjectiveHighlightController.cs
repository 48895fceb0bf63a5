/*
 * Draws objective highlights on the grid: billboards over interactable objects and units, and
 * sprite squares over zone cells, all taken from a pool of prefab instances. Static entry points
 * forward to the instance stored in Awake and cleared in OnDestroy, and do nothing (or return
 * null) while none exists. Each highlight call first tops up the inactive pool and then moves
 * objects from the pool to the active list. Hiding disables objects and moves them back, either
 * those aimed at one objective object or all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using SolroRel.InteractableObjects;
using SolroRel.Units;


namespace SolroRel.TileObjectives
{
	public class ObjectiveHighlightController : MonoBehaviour
	{
		#region Static Instance

		/// <summary>
		/// Holds whichever controller ran Awake last; a second controller replaces the first.
		/// </summary>
		private static ObjectiveHighlightController _instance = null;

		private void Awake()
		{
			_instance = this;
			useGUILayout = false;
		}

		#endregion


		#region Serialized Fields

		[Header("Transform Root")]
		[SerializeField]
		Transform _displayObjectsRoot;

		[Header("Display Object Prefab")]
		[SerializeField]
		GameObject _highlightObjectPrefab;

		[SerializeField, Header("Interactable Object Sprite")]
		Sprite _interactableObjectSprite;

		[SerializeField, Header("Unit Tracker Sprites")]
		Sprite _enemyUnitSprite;

		[SerializeField]
		Sprite _allyUnitSprite;

		[Header("Movement Zone Sprites")]
		[SerializeField]
		Sprite[] _movementZoneSprites = new Sprite[] {};

		#endregion


		#region Private Fields

		/// <summary>
		/// Inactive, ready objects; an object sits in this list or in _activeHighlightObjects,
		/// moving between them on take and return.
		/// </summary>
		List<HighlightObject> _highlightObjectPool = new List<HighlightObject>();
		List<HighlightObject> _activeHighlightObjects = new List<HighlightObject>();

		#endregion


		#region Public Methods

		public static void HighlightInteractableObject(InteractableObjectScript interactableObject, GridPoint objectPos, Zone interactionZone, bool inRange, bool validInteraction)
		{
			if (_instance == null)
			{
				return;
			}

			_instance.HighlightAnInteractableObject(interactableObject, objectPos, interactionZone, inRange, validInteraction);
		}

		private void HighlightAnInteractableObject(InteractableObjectScript interactableObject, GridPoint objectPos, Zone interactionZone, bool inRange, bool validInteraction)
		{
			// Guarantees at least one pooled object, so the null check below only matters if the
			// prefab lacks a HighlightObject component.
			UpdatePoolCount(1);

			// Cyan marks an interaction that is not valid, white a valid one; the same colour is
			// passed for both colour arguments.
			Color color = Color.cyan;

			if (validInteraction)
			{
				color = Color.white;
			}

			HighlightObject highlightObject = GetHighlightObjectFromPool();

			if (highlightObject != null)
			{
				highlightObject.SetupMeshAndBillboard(interactableObject, color, color, new Vector2(400f, 400f), 0.2f, objectPos, validInteraction);
				highlightObject.SetBillboardSprite(_interactableObjectSprite);
			}
		}

		public static void HighlightUnit(UnitTracker unitTracker, ICombatObject unit, bool trackingEnemy)
		{
			if (_instance == null)
			{
				return;
			}

			_instance.HighlightAUnit(unitTracker, unit.GridPoint, trackingEnemy);
		}

		private void HighlightAUnit(UnitTracker unitTracker, GridPoint unitPos, bool trackingEnemy)
		{
			UpdatePoolCount(1);

			HighlightObject highlightObject = GetHighlightObjectFromPool();

			if (highlightObject != null)
			{
				if (trackingEnemy)
				{
					// Enemies get red and white; allies below get two shades of blue, both at 500
					// by 500.
					highlightObject.SetupMeshAndBillboard(unitTracker, Color.red, Color.white, new Vector2(500f, 500f), 0.2f, unitPos, false);
					highlightObject.SetBillboardSprite(_enemyUnitSprite);
				}
				else
				{
					highlightObject.SetupMeshAndBillboard(unitTracker, new Color(0f, 0.1647059f, 1f, 1f), new Color(0f, 0.454902f, 1f, 1f), new Vector2(500f, 500f), 0.2f, unitPos, false);
					highlightObject.SetBillboardSprite(_allyUnitSprite);
				}
			}
		}

		public static void HighlightZone(ZoneScript zoneScript, Zone zone, List<ObjectiveZoneSquare> zoneSquares)
		{
			if (_instance == null)
			{
				return;
			}

			_instance.HighlightAZone(zoneScript, zone, zoneSquares);
		}

		private void HighlightAZone(ZoneScript zoneScript, Zone zone, List<ObjectiveZoneSquare> zoneSquares)
		{
			// Reserves one object per zone grid point plus one, but the loop draws one per entry
			// in zoneSquares. If the pool then holds fewer objects than there are squares, the
			// extra squares get null and are skipped.
			UpdatePoolCount(zone.GridPoints.Count + 1);

			foreach (ObjectiveZoneSquare objectiveZoneSquare in zoneSquares)
			{
				HighlightObject highlightObject = GetHighlightObjectFromPool();

				if (highlightObject != null)
				{
					highlightObject.SetupSpriteRenderer(zoneScript, zone.ZoneColor, 0.2f, objectiveZoneSquare.GridPoint, objectiveZoneSquare.Sprite, objectiveZoneSquare.transform);
				}
			}
		}


		#region Pooling

		private HighlightObject GetHighlightObjectFromPool()
		{
			// An empty pool yields null, and every caller skips drawing in that case.
			if (_highlightObjectPool.Count == 0)
			{
				return null;
			}

			HighlightObject highlightObject = _highlightObjectPool[0];
			_highlightObjectPool.Remove(highlightObject);
			_activeHighlightObjects.Add(highlightObject);

			return highlightObject;
		}

		private void ReturnHighlightObjectToPool(HighlightObject highlightObject)
		{
			if (highlightObject == null)
			{
				return;
			}

			// Disabled before moving to the pool so a reused object starts hidden.
			highlightObject.Disable();
			_activeHighlightObjects.Remove(highlightObject);
			_highlightObjectPool.Add(highlightObject);
		}

		private void UpdatePoolCount(int pointCount)
		{
			// Only grows the pool, never shrinks it. For example, a pool of 2 with a request for 5
			// creates 3 new objects, and a request for 1 creates none.
			while (_highlightObjectPool.Count < pointCount)
			{
				// Created at the origin, parented with world position kept, and left inactive
				// until a Setup call places it.
				GameObject newDisplayObject = Instantiate(_highlightObjectPrefab, Vector3.zero, Quaternion.identity);
				newDisplayObject.transform.SetParent(_displayObjectsRoot, true);

				HighlightObject newHighlightObject = newDisplayObject.GetComponent<HighlightObject>();
				newDisplayObject.SetActive(false);

				_highlightObjectPool.Add(newHighlightObject);
			}
		}

		#endregion


		public static void HideObjectHighlights(ObjectiveObject objectiveObject)
		{
			if (_instance == null)
			{
				return;
			}

			_instance.HideHighlightsForObjectiveObject(objectiveObject);
		}

		private void HideHighlightsForObjectiveObject(ObjectiveObject objectiveObject)
		{
			// A ToList snapshot is needed because ReturnHighlightObjectToPool removes from
			// _activeHighlightObjects, which cannot change while it is being enumerated.
			List<HighlightObject> hideObjects = _activeHighlightObjects.Where(highlight => highlight.TargetObject == objectiveObject).ToList();

			while (hideObjects.Count > 0)
			{
				ReturnHighlightObjectToPool(hideObjects[0]);
				hideObjects.RemoveAt(0);
			}
		}

		public static void HideAll()
		{
			if (_instance == null)
			{
				return;
			}

			_instance.HideAllDisplayObjects();
		}

		private void HideAllDisplayObjects()
		{
			// Each return removes index 0 from the active list, which moves the loop forward.
			while (_activeHighlightObjects.Count > 0)
			{
				ReturnHighlightObjectToPool(_activeHighlightObjects[0]);
			}
		}

		public static Sprite GetZoneSpriteByIndex(int spriteIndex)
		{
			if (_instance == null)
			{
				return null;
			}

			// An index outside the array returns null instead of throwing.
			if (spriteIndex < 0 || spriteIndex >= _instance._movementZoneSprites.Length)
			{
				return null;
			}

			return _instance._movementZoneSprites[spriteIndex];
		}

		#endregion


		private void OnDestroy()
		{
			// Clears the static reference so later static calls become no-ops.
			_instance = null;
		}
	}
}
