using SolroRel.GridSystem;
using UnityEngine;

namespace SolroRel.UI.Menus
{
	/// <summary>
	/// The base of the tutorials, which take the player's mouse input before the game does while they are active.
	/// </summary>
	public abstract class BaseMenuScript : MonoBehaviour
	{
		[SerializeField][Header("Input")]
		protected bool			absorbesInput;
		[SerializeField]
		protected bool			allowsMouseIndicatorUpdate = true;
		[SerializeField]
		protected bool			lockCameraControls;

		protected bool			active;

		public bool AllowsMouseIndicatorUpdate { get { return allowsMouseIndicatorUpdate; } }
		public bool LockCameraControls { get { return lockCameraControls; } }

		public virtual void UpdateMouseOverSquare(ISquareScript squareScript) { }
		public virtual void MousePrimaryPressed() { }
		public virtual void MousePrimaryReleased() { }
		public virtual void MouseSecondaryPressed() { }
		public virtual void MouseSecondaryReleased(float holdTime) { }
	}
}
