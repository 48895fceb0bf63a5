using Meta.MetaInformation;
using ReusableScripts.Generic;

namespace GuildHall.Tutorial
{
	/// <summary>
	/// This class manages displaying the tutorial window for the hero builder scene.
	/// </summary>
	public class HeroBuilderTutorialTrigger : TutorialTrigger
	{
		protected override bool _windowBeenDisplayed
		{
			get
			{
				return Singleton<MetaInformation>.Instance.HeroBuilderTutorialDisplayed;
			}
		}

		protected override void RegisterTutorialCompletion()
		{
			Singleton<MetaInformation>.Instance.HeroBuilderTutorialDisplayed = true;
		}
	}
}
