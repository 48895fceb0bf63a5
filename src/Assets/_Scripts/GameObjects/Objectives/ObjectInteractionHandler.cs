/*
 * Keeps a scene-wide registry of the interactable objects that are currently active, reached
 * through static methods that read the most recently awakened handler. InteractableObjectScript
 * adds itself here on Enable and removes itself on Disable. The static queries find the object on
 * a square, list the objects near a square, or clear every object's highlights. While no handler
 * exists, each static method returns null or false, or does nothing.
 */
using System.Linq;
using System.Collections.Generic;
using SolroRel.GameStates;
using UnityEngine;

namespace SolroRel
{
	namespace InteractableObjects
	{
		public class ObjectInteractionHandler : MonoBehaviour
		{
			private bool _active;
			private List<InteractableObjectScript> _interactableObjects = new List<InteractableObjectScript>();

			private static ObjectInteractionHandler _instance = null;
			public static bool HasAnyInteractableObjects
			{
				get { return _instance != null ? _instance._interactableObjects.Count > 0 : false; }
			}

			#region MonoBehaviour
			void Awake() 
			{
				// The last handler to awaken becomes the one that every static method reads.
				_instance = this;
				useGUILayout = false;
			}
			void Start()
			{
				GameController.OnGameStateChanged += GameStateChanged;	
			}
			#endregion
			#region Methods
			void Enable()
			{
				if (_active) 
				{
					return;
				}
				_active = true;
			}
			void Disable() 
			{
				if (!_active)
				{
					return;
				}
				_active = false;
			}

			public static InteractableObjectScript GetInteractableObjectAt(GridPoint gridPoint)
			{
				if (_instance == null)
				{
					return null;
				}
				return _instance._interactableObjects.FirstOrDefault((interactableObject) => interactableObject.GridPoint == gridPoint);
			}
			public static List<InteractableObjectScript> GetObjectsInRange(GridPoint gridPoint)
			{
				if (_instance == null)
				{
					return null;
				}
				// Returns a new list of objects whose GridPoint.DistanceManhattan to the point is
				// at most 1, so an object standing on the point itself is included.
				return _instance._interactableObjects.Where((interactableObject) => GridPoint.DistanceManhattan(interactableObject.GridPoint, gridPoint) <= 1).ToList();
			}
			public static void ObjectBecameActive(InteractableObjectScript interactableObject)
			{
				if (_instance == null)
				{
					return;
				}
				// List.Add does not skip duplicates; InteractableObjectScript.Enable returns early
				// when already active, which keeps one entry per activation.
				_instance._interactableObjects.Add(interactableObject);
			}
			public static void ObjectBecameInactive(InteractableObjectScript interactableObject)
			{
				if (_instance == null)
				{
					return;
				}
				_instance._interactableObjects.Remove(interactableObject);
			}

			void GameStateChanged(GameStateID gameStateID)
			{
				if (gameStateID == GameStateID.PrimaryActionPhase)
				{
					Enable();
				}
				else
				{
					Disable();
				}
			}

			public static void HideAllObjectHighlights()
			{
				if (_instance == null)
				{
					return;
				}
				foreach (var interactableObject in _instance._interactableObjects)
				{
					// Each setter returns early when the flag is unchanged, so only objects whose
					// flags actually change refresh their visual state.
					interactableObject.SetInRangeHighlight(false);
					interactableObject.SetForceHighlight(false);
					interactableObject.SetValidInteraction(false);
				}
			}

			void OnDestroy()
			{
				_instance = null;
				// Clearing the instance sends the static methods back to their empty results, and
				// unsubscribing stops the static game-state event from calling a destroyed
				// component.
				GameController.OnGameStateChanged -= GameStateChanged;
			}
			#endregion
		}
	}
}
