using Meta.MetaInformation;
using ReusableScripts.Generic;

namespace GuildHall.Tutorial
{
	/// <summary>
	/// This class manages displaying the tutorial window for the item bar scene.
	/// </summary>
	public class ItemBarTutorialTrigger : TutorialTrigger
	{
		protected override bool _windowBeenDisplayed
		{
			get
			{
				return Singleton<MetaInformation>.Instance.ItemBarTutorialDisplayed;
			}
		}

		protected override void RegisterTutorialCompletion()
		{
			Singleton<MetaInformation>.Instance.ItemBarTutorialDisplayed = true;
		}
	}
}
