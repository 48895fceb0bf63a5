/*
 * Tutorial slide that completes when one specific hero enters a square of the configured zone; the
 * hero is matched by comparing its unique ID with the identifier in the hero summary data.
 * Activation reselects that hero. It can also replace the zone with the squares from which the
 * hero can both walk to and hit a Consul unit inside the zone. It then subscribes to
 * CombatEvents.OnUnitEnteredSquare and enables the zone. While active, mouse-over updates let
 * input through only on the hero's own square, or on zone squares while dragging. Releasing the
 * mouse outside the zone sends a secondary release to the game state input.
 */
using System.Collections.Generic;
using System.Linq;
using CharacterData.Hero;
using SolroRel.CombatEvent;
using SolroRel.GameStates;
using SolroRel.GridSystem;
using SolroRel.TileObjectives;
using SolroRel.UI;
using SolroRel.Units;
using SolroRel.Zones;
using UnityEngine;

namespace SolroRel.Tutorials
{
	public class MoveUnitIntoZone : TutorialSlide
	{
		#region Tutorial Zones

		/// <remarks>目前我们就保持这种设置。未来可能需要允许添加多个区域</remarks>
		[SerializeField]
		[Header("Zone Behaviour")]
		private ZoneScript _zoneScript;

		[SerializeField]
		private bool _overrideZoneWithContextualAttackPoints;

		#endregion // End Tutorial Zones

		#region Hero Behaviour

		[SerializeField]
		private HeroSummaryData _heroSummaryData;

		#endregion // End Hero Behaviour

		private bool _unitOverZone = false;

		#region Activation and Deactivation

		public override void Activate()
		{
			base.Activate();

			#region Setup Unit

			List<IUnitScript> units = UnitController.GetUnits();
			// FirstOrDefault returns null when no unit has the hero's ID; the warning below then
			// fires and the zone override is skipped.
			IUnitScript unit = units.FirstOrDefault(candidate => candidate.UniqueID.Equals(_heroSummaryData.Identifier));

			if(unit != null)
			{
                //重新选择相关单位，防止出现无法移动时的出奇
                SelectionController.SelectUnit(unit, true);
			}
			else
			{
				Debug.LogWarning(string.Format("警告！{0}无法找到与{1}名字匹配的单位。", name, _heroSummaryData.DefaultName));
			}
			
			#endregion // End Setup Unit

			#region Override Zone Override

			if(_overrideZoneWithContextualAttackPoints && unit != null)
			{
				// Find any consul points in the zone, determine which 
				// attack points allow us to attack them, and see
				// if we can walk there.
				List<GridPoint> consulPoints = _zoneScript.Zone.GridPoints.Where(point =>
				{
					return DungeonController.GetSquareScript(point).IsOccupiedByUnit
					&& DungeonController.GetSquareScript(point).OccupyingObject.Allegiance == Allegiance.Consul;
				}).ToList();

				List<GridPoint> walkPoints = GridZoneController.GetWalkablePointsFrom(unit.CurrentSquare, unit.MovementRange, unit);
				List<GridPoint> fromConsulAttackPoints = new List<GridPoint>();

				foreach(GridPoint point in consulPoints)
				{
					fromConsulAttackPoints.AddRange(GridZoneController.GetEntireEffectAreaGridPoints(
						point,
						unit.StandardAttack.GetFirst(),
						unit.Allegiance)
					);
				}

				// Intersect removes duplicates, so squares shared by several Consul effect areas
				// appear once. For example, walkable {A,B,C} and attack points {B,C,C,D} give
				// {B,C}.
				List<GridPoint> overrideZone = walkPoints.Intersect(fromConsulAttackPoints).ToList();
				if(overrideZone.Count > 0)
				{
					_zoneScript.OverrideZone(overrideZone);
				}
				else
				{
					// Returning here skips both the event subscription and zone enabling, so the
					// completion handler never runs during this activation.
					Debug.LogWarning(string.Format("警告！{0}无法移动至目标区域！", unit.DefaultName));
					// Note: In the case that the unit can't reach any points, we should prevent the player from progressing further.
					return;
				}
			}

			#endregion // End Override Zone

			CombatEvents.OnUnitEnteredSquare += OnUnitEnteredSquare;

			_zoneScript.Enable();
		}

		public override void Deactivate()
		{
			base.Deactivate();
			CombatEvents.OnUnitEnteredSquare -= OnUnitEnteredSquare;

			_zoneScript.Disable();
		}
		#endregion // End Activation and Deactivation

		#region Combat Event Delegates

		private void OnUnitEnteredSquare(ICombatObject combatObject, ISquareScript squareScript)
		{
			// Any other unit entering a zone square is ignored.
			if(combatObject != null && combatObject.UniqueID.Equals(_heroSummaryData.Identifier))
			{
				if(_zoneScript.Zone.GridPoints.Contains(squareScript.GridPoint))
				{
					Completed();
				}
			}
		}
		#endregion // End Combat Event Delegates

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

			// While dragging, the zone test also records _unitOverZone for MousePrimaryReleased to
			// read. Outside dragging, the flag keeps its last value.
			if(ActionController.IsDraggingActiveUnit)
			{
				if(_zoneScript.Zone.GridPoints.Contains(squareScript.GridPoint))
					_unitOverZone = true;
				else
					_unitOverZone = false;

				allowInputCascade = _unitOverZone;
			}
			else if(squareScript.IsOccupiedByUnit && squareScript.OccupyingObject.UniqueID.Equals(_heroSummaryData.Identifier))
			{
				// 允许玩家选择单位以将其移动到教程隔间中
				allowInputCascade = true;
			}
			else
			{
				allowInputCascade = false;
			}
		}

		public override void MousePrimaryReleased()
		{
			/*为了允许拖动激活，当单位拖动时，我们不应该
			 * 释放我们提出的二级动作释放事件*/
			if(!_unitOverZone)
			{
				GameController.Instance.CurrentGameStateInput.MouseSecondaryReleased(0f);
			}
		}
		#endregion // End Update Overrides
	}
}
