/*
 * Tutorial slide that lets input pass through only while the active unit is aiming at a square
 * inside the configured zone. Input starts blocked on activation, and each mouse-over update tests
 * the hovered square against the zone's grid points while aiming.
 */
using SolroRel.GameStates;
using SolroRel.TileObjectives;
using UnityEngine;

namespace SolroRel.Tutorials
{
	public class AimAbilityInZone : TutorialSlide
	{
		/// <remarks>目前我们就保持这种设置。未来可能需要允许添加多个区域</remarks>
		[SerializeField]
		private ZoneScript _zoneScript;

		private bool _aimingInZone = false;

		#region Activation and Deactivation

		public override void Activate()
		{
			base.Activate();

			// 不允许玩家在教程中进行初始选择
			allowInputCascade = false;
		}

		public override void Deactivate()
		{
			base.Deactivate();
		}

		#endregion // End Activation and Deactivation

		#region Update Overrides

		public override void UpdateMouseOverSquare(ISquareScript squareScript)
		{
			if(squareScript == null)
				return;

			if(_zoneScript == null || _zoneScript.Zone == null || _zoneScript.Zone.GridPoints.Count == 0)
			{
                Debug.LogWarning(string.Format("Warning! Invalid zone script reference for {0}", name));
                return;
			}

			if(ActionController.ActiveUnitIsAiming)
			{
				if(_zoneScript.Zone.GridPoints.Contains(squareScript.GridPoint))
					_aimingInZone = true;
				else
					_aimingInZone = false;
			}

			// When the unit is not aiming, the last aiming result is kept, so input stays as it
			// was at the last aimed square.
			allowInputCascade = _aimingInZone;
		}

		#endregion // End Update Overrides
	}
}
