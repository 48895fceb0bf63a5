/*
 * Base for objective objects on the grid that react to the mouse: while enabled, each square the
 * mouse enters is checked against the subclass's MouseOverZone. Three flags (active, mouse-over
 * and force-highlight) all pass through UpdateObjectState. It picks inactive, highlighted or
 * normal, then shows or hides the highlight and tooltip to match. Subclasses supply the zone, the
 * highlight and the tooltip.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SolroRel.TileObjectives
{
	public abstract class ObjectiveObject : MonoBehaviour
	{
		[SerializeField, Header("General Properties")]
		protected string objectName = "Objective Object";

		[SerializeField]
		protected string objectiveTag = "None";

		[SerializeField]
		protected Color objectiveColor = Color.yellow;

		[SerializeField]
		protected Sprite objectiveIcon;

		protected ObjectiveObjectState currentState = ObjectiveObjectState.Inactive;

		protected IDisplayText displayTextObject;

		private bool _active = false;
		protected bool mouseOver = false;
		protected bool forceHighlight = false;

		protected bool highlightingObject = false;
		protected bool displayingTooltip = false;

		public bool Active
		{
			get { return _active; }
		}

		public bool MouseOver
		{
			get { return mouseOver; }
		}

		protected abstract List<GridPoint> MouseOverZone { get; }


		protected virtual void Awake()
		{
			useGUILayout = false;
		}

		public void SetDisplayText(IDisplayText displayTextObject)
		{
			this.displayTextObject = displayTextObject;
		}

		public virtual void Enable()
		{
			// The early return stops the handler from being subscribed twice, which would run
			// MouseEnteredSquare twice per square.
			if (_active)
			{
				return;
			}
			_active = true;

			InputController.OnMouseEnteredNewSquare += MouseEnteredSquare;

			UpdateObjectState();
		}

		public virtual void Disable()
		{
			if (!_active)
			{
				return;
			}
			_active = false;
			// Clearing both flags means a later Enable starts in the normal state until the mouse
			// moves into the zone or a highlight is forced.
			mouseOver = false;
			forceHighlight = false;

			InputController.OnMouseEnteredNewSquare -= MouseEnteredSquare;

			UpdateObjectState();
		}

		void SetMouseOver(bool mouseOver)
		{
			if (this.mouseOver == mouseOver)
			{
				return;
			}
			this.mouseOver = mouseOver;

			UpdateObjectState();
		}

		public void SetForceHighlight(bool forceHighlight)
		{
			if (this.forceHighlight == forceHighlight)
			{
				return;
			}
			this.forceHighlight = forceHighlight;

			UpdateObjectState();
		}

		protected virtual void UpdateObjectState()
		{
			if (!_active)
			{
				SetToInactive();
			}
			else if (mouseOver || forceHighlight)
			{
				SetToHighlighted();
			}
			else
			{
				SetToNormal();
			}
		}

		protected void SetToNormal()
		{
			currentState = ObjectiveObjectState.Normal;
			HideObjectHighlight();
			HideTooltip();
		}

		protected void SetToHighlighted()
		{
			currentState = ObjectiveObjectState.Highlighted;
			HighlightObject();
			// A forced highlight alone shows no tooltip; a tooltip needs the mouse inside the
			// zone, the mouse not idle, and a display text object set through SetDisplayText.
			if (Active && MouseOver && !InputController.MouseIsIdle)
			{
				if (displayTextObject != null)
				{
					DiplayTooltip();
				}
			}
		}

		protected void SetToInactive()
		{
			currentState = ObjectiveObjectState.Inactive;
			HideObjectHighlight();
			HideTooltip();
		}

		protected abstract void HighlightObject();

		protected void HideObjectHighlight()
		{
			// The controller is called only while highlightingObject is true, and this class never
			// sets it, so a HighlightObject override has to set it for hiding to work. The same
			// holds for displayingTooltip and DiplayTooltip.
			if (highlightingObject)
			{
				highlightingObject = false;
				ObjectiveHighlightController.HideObjectHighlights(this);
			}
		}

		protected abstract void DiplayTooltip();

		protected void HideTooltip()
		{
			if (displayingTooltip)
			{
				displayingTooltip = false;
				SolroRel.UI.Tooltips.Clear();
			}
		}

		void MouseEnteredSquare(ISquareScript squareScript, GridPoint mousePoint)
		{
			if (!_active)
			{
				return;
			}

			if (MouseOverZone.Contains(mousePoint))
			{
				SetMouseOver(true);
			}
			else
			{
				SetMouseOver(false);
			}
		}
	}
}
