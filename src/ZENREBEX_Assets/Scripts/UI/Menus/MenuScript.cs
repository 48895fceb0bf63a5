/*
 * Holds the flags and input hooks shared by the game scene's menus. A subclass supplies its MenuID
 * and overrides only what it needs. The controller passes itself in through Setup, calls Show,
 * Hide or CloseAndDestroy, and forwards mouse, keyboard, gamepad and navigation input through the
 * empty virtual methods. The serialized flags are only read back here through their properties.
 */
using System.Collections;
using SolroRel.CameraSystem;
using SolroRel.GridSystem;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SolroRel.UI.Menus
{
	/// <summary>
	/// The base of the game scene's menus. The menu controller creates a menu, sets it up and shows it, hands it the
	/// player's input while it is open, and closes it.
	/// </summary>
	public abstract class MenuScript : UIBehaviour, IMenuScript
	{
		[SerializeField][Header("Menu Properties")]
		protected bool			blocksBackground;
		[SerializeField]
		protected bool			forcedDecision;
		[SerializeField]
		protected bool			absorbsInput = true;
		[SerializeField]
		protected bool			allowsMouseIndicatorUpdate;
		[SerializeField]
		protected bool			lockCameraControls = true;

		/// <summary>
		/// Null until Setup has run.
		/// </summary>
		protected GameSceneMenuController	menuController;
		protected RectTransform	rectTransform;
		protected bool			active;

		public abstract GameSceneMenuID MenuID { get; }
		public bool BlocksBackground { get { return blocksBackground; } }
		public bool ForcedDecision { get { return forcedDecision; } }
		public bool AbsorbsInput { get { return absorbsInput; } }
		public bool AllowsMouseIndicatorUpdate { get { return allowsMouseIndicatorUpdate; } }
		public bool LockCameraControls { get { return lockCameraControls; } }

		/// <summary>
		/// The cast gives null when the object has no RectTransform.
		/// </summary>
		protected override void Awake()
		{
			rectTransform = transform as RectTransform;
		}

		public virtual void Setup(GameSceneMenuController menuController)
		{
			this.menuController = menuController;
		}

		//	***	OPENING AND CLOSING	***
		//
		public virtual void Show()
		{
			active = true;
		}

		public virtual void Hide()
		{
			active = false;
		}

		/// <summary>
		/// Does nothing by default, so a menu keeps its interactivity unless it overrides this.
		/// </summary>
		public virtual void SetToNonInteractable()
		{
		}

		/// <summary>
		/// Destroys the menu straight away; a subclass that wants to play a closing animation first
		/// can use DestroySelfAfterDelay instead.
		/// </summary>
		public virtual void CloseAndDestroy()
		{
			active = false;
			Destroy(gameObject);
		}

		/// <summary>
		/// Runs only when started as a coroutine; the object is destroyed once the delay has
		/// passed.
		/// </summary>
		protected IEnumerator DestroySelfAfterDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			Destroy(gameObject);
		}

		//	***	INPUT	***
		//
		public virtual void MouseMoved(Vector3 mousePos) { }
		/// <summary>
		/// Each input hook does nothing by default, so a menu only reacts to the input it
		/// overrides.
		/// </summary>
		public virtual void UpdateMouseOverSquare(ISquareScript squareScript) { }
		public virtual void MousePrimaryPressed() { }
		public virtual void MousePrimaryReleased() { }
		public virtual void MouseSecondaryPressed() { }
		public virtual void MouseSecondaryReleased(float holdTime) { }
		public virtual void KeyboardEscape() { }
		public virtual void GamepadConfirm() { }
		public virtual void GamepadCancel() { }
		public virtual void Navigation(NavDir navDir, Vector2 axisInput) { }
	}
}
