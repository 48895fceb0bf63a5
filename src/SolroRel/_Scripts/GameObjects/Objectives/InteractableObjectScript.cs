using System.Collections.Generic;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.GridSystem;
using SolroRel.TileObjectives;
using SolroRel.Units;
using SolroRel.Abilities;
using UnityEngine.Events;

namespace SolroRel
{
	namespace InteractableObjects
	{
		[System.Serializable]
		[ExecuteInEditMode]
		public class InteractableObjectScript : ObjectiveObject
		{
			#region Properties
			protected override List<GridPoint> MouseOverZone 
			{ 
				get { return new List<GridPoint> { gridPoint }; }
			}
			public string ObjectiveTag
			{
				get { return objectiveTag; }
			}
			public GridPoint GridPoint 
			{
				get { return gridPoint; }
			}
			public Zone InteractionZone
			{
				get { return _interactionZone; }
			}
			#endregion
			#region Editor Parameters
			[Header("Interactable Object Properties")]
			[SerializeField]
			protected GameObject graphicsObject;
			[SerializeField]
			[HideInInspector]
			protected GridPoint gridPoint = new GridPoint();
			/// <summary>
			/// If true, units must spend an action to interact with this object.
			/// </summary>
			[Tooltip("If true, units must spend an action to interact with this object.")]
			[SerializeField]
			private bool _requiresActivationAction = true;
			/// <summary>
			/// If true, this object may only be set active one time during an encounter.
			/// </summary>
			[Tooltip("If true, this object may only be set active one time during an encounter.")]
			[SerializeField]
			private bool _onlyAllowOneActivation = true;

			[Header("Obstacle Properties")]
			/// <summary>
			/// If true, the square this obstacle is on will be treated like a wall.
			/// </summary>
			[Tooltip("If true, the square this obstacle is on will be treated like a wall.")]
			[SerializeField]
			private bool _obstacle = true;
			/// <summary>
			/// If true, this object will only be treated like an obstacle only when it's active.
			/// </summary>
			[Tooltip("If true, this object will only be treated like an obstacle only when it's active.")]
			[SerializeField]
			private bool _disableObstacleWhenInactive = true;

			/// <summary>
			/// This is how long we will delay the main logic flow before moving on after a unit interacts with this object.
			/// </summary>
			[Tooltip("This is how long we will delay the main logic flow before moving on after a unit interacts with this object.")]
			[SerializeField]
			protected float interactionDelay = 1.4f;
			/// <summary>
			/// If true, this object will disable itself after being interacted with.
			/// </summary>
			[Tooltip("If true, this object will disable itself after being interacted with.")]
			[SerializeField]
			protected bool disableSelf = true;
			/// <summary>
			/// If true, unit will face this object when it interacts.
			/// </summary>
			[Tooltip("If true, unit will face this object when it interacts.")]
			[SerializeField]
			protected bool unitFaceObject = true;

			[Header("On Interact")]
			/// <summary>
			/// Are units required to be part of a specific allegiance to interact with this object?
			/// </summary>
			[Tooltip("Are units required to be part of a specific allegiance to interact with this object?")]
			[SerializeField]
			protected Allegiance allegianceRequirement;
			/// <summary>
			/// Which animation should the interacting unit play?
			/// </summary>
			[Tooltip("Which animation should the interacting unit play?")]
			[SerializeField]
			protected CharacterAnimationType unitAnim;
			/// <summary>
			/// This event is triggered when this object has been interacted with.
			/// </summary>
			[Header("On Interact Events")]
			[Tooltip("This event is triggered when this object has been interacted with.")]
			[SerializeField]
			private UnityEngine.Events.UnityEvent _onInteractEvent;

			[Header("Zone Properties")]
			/// <summary>
			/// Squares in which a unit must be to interact with this object.
			/// </summary>
			[Tooltip("Squares in which a unit must be to interact with this object.")]
			[SerializeField]
			protected List<GridPoint> interactionZonePoints = new List<GridPoint>();
			#endregion

			private Zone _interactionZone;
			private bool _inRangeHighlight;
			private bool _validInteraction;
			private bool _wasInteractedWith;

			#region MonoBehaviour
			protected override void Awake()
			{
				if (!Application.isPlaying)
				{
					return;
				}
				base.Awake();
				_interactionZone = GetInteractionZone();
			}
			#endregion
			#region Methods
			public override void Enable()
			{
				if (Active)
				{
					return;
				}
				if (_wasInteractedWith && _onlyAllowOneActivation)
				{
					return;
				}
				base.Enable();
				if (_obstacle)
				{
					var squareScript = DungeonController.GetSquareScript(GridPoint);
					if (squareScript != null)
					{
						squareScript.SetObstacleStatus(true);
					}
				}
				ObjectInteractionHandler.ObjectBecameActive(this);
			}
			public override void Disable()
			{
				if (!Active)
				{
					return;
				}
				base.Disable();
				if (_obstacle && _disableObstacleWhenInactive)
				{
					var squareScript = DungeonController.GetSquareScript(GridPoint);
					if (squareScript != null)
					{
						squareScript.SetObstacleStatus(false);
					}
				}
				ObjectInteractionHandler.ObjectBecameInactive(this);
			}

			public void CompleteUnitInteraction(IUnitScript unit)
			{
				if (!Active)
				{
					return;
				}
				if (unit == null)
				{
					return;
				}
				if (!unit.IsValidTarget)
				{
					return;
				}
				if (_interactionZone == null)
				{
					return;
				}
				_wasInteractedWith = true;
				if (_requiresActivationAction)
				{
					unit.CompletedActionActivation();
				}
				CombatController.AddWaitAction(interactionDelay);
				if (unitFaceObject)
				{
					unit.LookAt(gridPoint);
				}
				if (unitAnim != CharacterAnimationType.None)
				{
					unit.PlayAnimation(unitAnim);
				}
				if (disableSelf)
				{
					Disable();
					gameObject.SetActive(false);
				}
				LevelObjectivesController.UnitInteractedWithObject(unit, this);
				if (_onInteractEvent != null)
				{
					_onInteractEvent.Invoke();
				}
			}

			public void SetInteractionZoneToDefault()
			{
				interactionZonePoints = new List<GridPoint>
				{
					GridPoint.North,
					GridPoint.NorthEast,
					GridPoint.East,
					GridPoint.SouthEast,
					GridPoint.South,
					GridPoint.SouthWest,
					GridPoint.West,
					GridPoint.NorthWest
				};
			}
			private Zone GetInteractionZone()
			{
				var gridPoints = new List<GridPoint>();
				foreach (var interactionPoint in interactionZonePoints)
				{
					var x = gridPoint.x + interactionPoint.x;
					var y = gridPoint.y + interactionPoint.y;
					gridPoints.Add(new GridPoint(x, y));
				}
				return new Zone("Interaction Zone", objectiveColor, gridPoints);
			}

			public void SetInRangeHighlight(bool inRangeHighlight)
			{
				if (_inRangeHighlight == inRangeHighlight)
				{
					return;
				}
				_inRangeHighlight = inRangeHighlight;
				UpdateObjectState();
			}
			public void SetValidInteraction(bool validInteraction)
			{
				if (_validInteraction == validInteraction)
				{
					return;
				}
				_validInteraction = validInteraction;
				UpdateObjectState();
			}

			protected override void UpdateObjectState()
			{
				HideObjectHighlight();
				if (!Active)
				{
					SetToInactive();
				}
				else if (mouseOver || forceHighlight || _inRangeHighlight || _validInteraction)
				{
					SetToHighlighted();
				}
				else
				{
					SetToNormal();
				}
				if (currentState != ObjectiveObjectState.Highlighted)
				{
					_validInteraction = false;
				}
			}
			protected override void HighlightObject()
			{
				if (highlightingObject)
				{
					return;
				}
				highlightingObject = true;
				ObjectiveHighlightController.HighlightInteractableObject(this, gridPoint, _interactionZone, _inRangeHighlight, _validInteraction);
			}
			protected override void DiplayTooltip()
			{
				if (displayingTooltip) 
				{
					return;
				}
				displayingTooltip = true;
				if (displayTextObject != null)
				{
					UI.Tooltips.ShowObjectiveTooltip(displayTextObject.DisplayText);
				}
			}
			#endregion
		}
	}
}
