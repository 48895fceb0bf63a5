/*
 * Manages the hero slots on the quest slip. `UpdateSelectedQuest` sizes the slots to the quest's
 * hero limit. Add and remove fill or clear a slot's HeroUnit. After a removal, the icons are
 * reordered so that filled slots come first.
 */
using System.Collections.Generic;
using System.Linq;
using GuildHall.MetaStateData;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestSlip
{
	public class HeroGridManager : UIBehaviour
	{
		[SerializeField]
		private Transform _heroIconParent;

		[SerializeField]
		private GameObject _heroIconPrefab;

		/// <summary>
		/// An icon whose HeroUnit is null is an empty slot.
		/// </summary>
		private readonly List<HeroIcon> _heroIcons = new List<HeroIcon>();

		public void HeroAddedToQuest(HeroBuild heroBuild)
		{
			if (this._heroIcons.Count((HeroIcon x) => x.HeroUnit == null) == 0)
			{
				Debug.LogError("Can not add a hero, there are no available slots.");
			}
			if (this._heroIcons.Count((HeroIcon x) => x.HeroUnit == heroBuild.HeroUnit) > 0)
			{
				Debug.LogError("Can not add a hero more than once.");
			}
			// The hero goes into the first empty slot in list order.
			this._heroIcons.First((HeroIcon x) => x.HeroUnit == null).HeroUnit = heroBuild.HeroUnit;
		}

		public void HeroRemovedFromQuest(HeroBuild heroBuild)
		{
			if (this._heroIcons.All((HeroIcon x) => x.HeroUnit != heroBuild.HeroUnit))
			{
				Debug.LogError("There were no icons matching the hero build that is attempting to be removed.");
			}
			// Clears the slot holding this hero, then sorts so the newly empty slot moves behind
			// the filled ones.
			this._heroIcons.First((HeroIcon x) => x.HeroUnit == heroBuild.HeroUnit).HeroUnit = null;
			this.SortHeroIcons();
		}

		public void UpdateEquippedHeroes()
		{
			foreach (HeroIcon heroIcon in this._heroIcons)
			{
				heroIcon.UpdateHeroEquipmentImage();
			}
		}

		public void UpdateSelectedQuest(LevelData.LevelData level)
		{
			if (this._heroIcons.Count == level.MaximumHeroes)
			{
				return;
			}
			if (this._heroIcons.Count > level.MaximumHeroes)
			{
				// Trims from the end of the list. For example, with 5 icons and a limit of 3,
				// indices 4 and 3 are destroyed, leaving 3.
				for (int i = this._heroIcons.Count - 1; i > level.MaximumHeroes - 1; i--)
				{
					HeroIcon heroIcon = this._heroIcons[i];
					this._heroIcons.Remove(heroIcon);
					Object.Destroy(heroIcon.gameObject);
				}
			}
			if (this._heroIcons.Count >= level.MaximumHeroes)
			{
				return;
			}
			// Adds icons to make up the shortfall. For example, with 1 icon and a limit of 4, the
			// loop runs 3 times.
			for (int j = level.MaximumHeroes - this._heroIcons.Count; j > 0; j--)
			{
				GameObject heroIconObject = Object.Instantiate<GameObject>(this._heroIconPrefab);
				heroIconObject.transform.SetParent(this._heroIconParent, false);
				HeroIcon newHeroIcon = heroIconObject.GetComponent<HeroIcon>();
				newHeroIcon.HeroUnit = null;
				this._heroIcons.Add(newHeroIcon);
			}
		}

		private void SortHeroIcons()
		{
			// Ordering by the bool puts false first, so filled slots come before empty ones.
			// LINQ's ordering is stable, so each group keeps its order. Moving each icon to last
			// sibling in that order rebuilds the hierarchy order.
			foreach (HeroIcon heroIcon in from x in this._heroIcons
			orderby x.HeroUnit == null
			select x)
			{
				heroIcon.transform.SetAsLastSibling();
			}
		}
	}
}
