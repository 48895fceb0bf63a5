/*
 * Tutorial slide that only handles input. When it activates with absorbesInput set, it blocks
 * input cascade, and deactivating allows input again; the guards make repeated activate or
 * deactivate calls do nothing.
 */
using SolroRel.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SolroRel.Tutorials
{
	public class ConfirmToContinue : TutorialSlide
	{
		#region Activation and Deactivation
		
		public override void Activate()
		{
			if(active)
				return;

			base.Activate();

			if(absorbesInput)
				allowInputCascade = false;
		}

		public override void Deactivate()
		{
			if(!active)
				return;

			base.Deactivate();

			// Note: Reallow input cascade here
			allowInputCascade = true;
		}

		#endregion // End Activation and Deactivation

	}
}
