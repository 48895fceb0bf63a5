/*
 * Tutorial slide that completes when the player selects the unit action whose name matches
 * ActionName. While active it listens to ActivationController.OnUnitActionSelected. It blocks
 * input cascade on a primary press only while the active unit is aiming. On a primary release
 * while the active unit is being dragged, it sends a secondary release to the current game state
 * input.
 */
using SolroRel.GameStates;
using SolroRel.UI;
using SolroRel.Units.UnitActions;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SolroRel.Tutorials
{
	public class ForceActionSelection : TutorialSlide
	{
		#region Force Actions

		// 注意：我们现在将它限制为单个动作。以后可能会想要扩展。
		[SerializeField]
		private string _actionName = "None";
		public string ActionName
		{
			get { return _actionName; }
		}
		#endregion // End Force Actions

		#region Activation and Deactivation

		public override void Activate()
		{
			base.Activate();

			// 选择要使用的动作
			ActivationController.OnUnitActionSelected += OnUnitActionSelected;
		}

		public override void Deactivate()
		{
			base.Deactivate();
			// Input cascade is restored here because MousePrimaryPressed may have left it blocked.
			allowInputCascade = true;

			ActivationController.OnUnitActionSelected -= OnUnitActionSelected;
		}

		#endregion // End Activation and Deactivation

		#region Input Delegates

		private void OnUnitActionSelected(UnitAction unitAction)
		{
			if(unitAction == null)
				return;

			Debug.Log(string.Format("<color=magenta>On Action Selected - {0}</color>", unitAction.Name));
			// String.Equals here is an exact, case-sensitive match against the configured name.
			if(unitAction.Name.Equals(_actionName))
			{
				Completed();
			}
		}

		public override void MousePrimaryPressed()
		{
			#region Active Unit is Aiming Check

			// Note: This allows the player to cycle through their targets
			// or temporarily re-select their unit in battle.
			if(SolroRel.GameStates.ActionController.ActiveUnitIsAiming)
			{
				allowInputCascade = false;
			}
			else
			{
				allowInputCascade = true;
			}
			#endregion // End Active Unit is Aiming Check
		}

		public override void MousePrimaryReleased()
		{
			/*为了允许拖动激活，当单位拖动时，我们不应该*释放
			 *我们提出的二级动作释放事件。*/
			#region Dragging Unit Into Range Check
			if(ActionController.IsDraggingActiveUnit)
			{
				GameController.Instance.CurrentGameStateInput.MouseSecondaryReleased(0f);
			}

			#endregion // End Dragging Unit Into Range Check
		}
		#endregion // End Input Delegates
	}
}
