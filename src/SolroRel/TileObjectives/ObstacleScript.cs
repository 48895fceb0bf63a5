/*
 * Holds an obstacle's movement and line-of-sight flags and its grid position, and keeps the
 * dungeon square at that position in step with whether the obstacle is active. SetToActive and
 * SetToInactive set the active flag. Only for obstacles that block movement do they also push the
 * matching obstacle status onto the square returned by DungeonController; line-of-sight-only
 * obstacles change just their own flag.
 */
using SolroRel.GridSystem;
using UnityEngine;

namespace SolroRel.TileObjectives
{
	[ExecuteInEditMode]
	public class ObstacleScript : MonoBehaviour
	{
		[Header("Obstacle Properties")]
		[SerializeField]
		protected bool blockMovement = true;

		/// <remarks>Sometimes we might want to place an obstacle that just
		/// effects LOS hindrance</remarks>
		[SerializeField]
		protected bool blockLineOfSight = true;

		/// <summary>
		/// Serialized but hidden in the inspector; both activation methods use it to look up the
		/// square to update.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		protected GridPoint gridPoint = new GridPoint();

		#region Public Variables

		public bool BlocksMovement
		{
			get
			{
				return blockMovement;
			}
		}

		public bool BlocksLineOfSight
		{
			get
			{
				return blockLineOfSight;
			}
		}

		public GridPoint GridPoint
		{
			get
			{
				return gridPoint;
			}
		}

		private bool _active = true;

		public bool Active
		{
			get
			{
				return _active;
			}
		}

		#endregion // End Public Variables

		#region Instantiation and Destruction

		void Awake()
		{
			useGUILayout = false;
		}

		#endregion // End Instantiation and Destruction

		#region Public Functions

		public void SetToActive()
		{
			_active = true;

			if (BlocksMovement)
			{
				ISquareScript squareScript = DungeonController.GetSquareScript(GridPoint);
				// When no square exists at this point, the active flag still changes but no square
				// is updated.
				if (squareScript != null)
				{
					squareScript.SetObstacleStatus(true);
				}
			}
		}

		public void SetToInactive()
		{
			_active = false;

			if (BlocksMovement)
			{
				ISquareScript squareScript = DungeonController.GetSquareScript(GridPoint);
				if (squareScript != null)
				{
					squareScript.SetObstacleStatus(false);
				}
			}
		}

		#endregion // End Public Functions
	}
}
