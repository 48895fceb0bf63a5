/*
 * Shows the type tag for an open quest. Awake hides all three tag images. `UpdateStoryTags` then
 * turns on the one that matches the quest type.
 */
using System.Linq;
using DataStorage;
using LevelData;
using ReusableScripts.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.QuestMap
{
	public class QuestTagManager : UIBehaviour
	{
		[SerializeField]
		private Image _bountyTag;

		[SerializeField]
		private Image _miniTag;

		[SerializeField]
		private Image _storyTag;

		protected override void Awake()
		{
			base.Awake();
			this._storyTag.gameObject.SetActive(false);
			this._miniTag.gameObject.SetActive(false);
			this._bountyTag.gameObject.SetActive(false);
		}

		public void UpdateStoryTags(LevelData.LevelData levelData)
		{
			// `All` is true for an empty completion list, so with nothing completed every quest
			// counts as still open.
			bool questStillOpen = Singleton<QuestCompletion>.Instance.CompletedQuests.All((QuestCompletionDetails x) => x.QuestIdentifier != levelData.UniqueIdentifier);
			if (!questStillOpen)
			{
				// A completed quest returns here and shows no tag.
				return;
			}
			// This only ever activates a tag. A tag turned on for an earlier quest stays visible
			// until something else hides it.
			switch (levelData.QuestType)
			{
			case QuestType.Story:
				this._storyTag.gameObject.SetActive(true);
				return;
			case QuestType.Mini:
				this._miniTag.gameObject.SetActive(true);
				return;
			case QuestType.Bounty:
				this._bountyTag.gameObject.SetActive(true);
				return;
			default:
				// Any other type value turns on no tag and only logs a warning with the quest
				// name.
				Debug.LogWarningFormat("There is no quest type selected on the \"{0}\" quest.", levelData.QuestName);
				return;
			}
		}
	}
}
