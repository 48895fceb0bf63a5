using Meta.MetaInformation;
using ReusableScripts.Generic;

namespace GuildHall.Tutorial
{
	/// <summary>
	/// This class manages displaying the tutorial window for the hero selection scene.
	/// </summary>
	public class HeroSelectionTutorialTrigger : TutorialTrigger
	{
		protected override bool _windowBeenDisplayed
		{
			get
			{
				return Singleton<MetaInformation>.Instance.HeroSelectionTutorialDisplayed;
			}
		}

		protected override void RegisterTutorialCompletion()
		{
			Singleton<MetaInformation>.Instance.HeroSelectionTutorialDisplayed = true;
		}
	}
}
