using Meta.MetaInformation;
using ReusableScripts.Generic;

namespace GuildHall.Tutorial
{
	/// <summary>
	/// This class manages displaying the tutorial window for the meta scene.
	/// </summary>
	public class MetaTutorialTrigger : TutorialTrigger
	{
		protected override bool _windowBeenDisplayed
		{
			get
			{
				return Singleton<MetaInformation>.Instance.MetaTutorialDisplayed;
			}
		}

		protected override void RegisterTutorialCompletion()
		{
			Singleton<MetaInformation>.Instance.MetaTutorialDisplayed = true;
		}
	}
}
