using Meta.MetaInformation;
using ReusableScripts.Generic;

namespace GuildHall.Tutorial
{
	/// <summary>
	/// This class manages displaying the tutorial window for the quest selection scene.
	/// </summary>
	public class QuestSelectionTutorialTrigger : TutorialTrigger
	{
		protected override bool _windowBeenDisplayed
		{
			get
			{
				return Singleton<MetaInformation>.Instance.QuestSelectionTutorialDisplayed;
			}
		}

		protected override void RegisterTutorialCompletion()
		{
			Singleton<MetaInformation>.Instance.QuestSelectionTutorialDisplayed = true;
		}
	}
}
