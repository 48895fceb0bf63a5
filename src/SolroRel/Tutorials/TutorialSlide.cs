/*
 * Base for tutorial steps that show an image in the scene's TutorialPanel while active. Activate
 * and Deactivate ignore repeated calls, run the base TutorialScript behaviour, then show or hide
 * the panel. The panel receives ConfirmButtonPressed as its callback only when the confirm button
 * option is set; otherwise it receives null.
 */
using Selvefen.Animation;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SolroRel.Tutorials
{
	public abstract class TutorialSlide : TutorialScript
	{
		#region Tutorial Slide Graphics

		[SerializeField]
		[Header("Tutorial Slide Graphics")]
		private Sprite _tutorialSlideSprite;

		[SerializeField]
		private bool _showConfirmButton;

		#endregion // End Tutorial Slide Graphics

		#region Activation and Deactivation

		public override void Activate()
		{
			if(active)
				return;

			base.Activate();

			ShowTutorialPanel();
		}

		public override void Deactivate()
		{
			if(!active)
				return;

			base.Deactivate();

			HideTutorialPanel();
		}

		protected void ShowTutorialPanel()
		{
			TutorialPanel panel = FindObjectOfType<TutorialPanel>();
			if(_showConfirmButton)
			{
				panel.Show(_tutorialSlideSprite, ConfirmButtonPressed);
			}
			else
			{
				panel.Show(_tutorialSlideSprite, null);
			}
		}

		protected void HideTutorialPanel()
		{
			TutorialPanel panel = FindObjectOfType<TutorialPanel>();
			panel.Hide();
		}

		#endregion // End Activation and Deactivation

	}
}
