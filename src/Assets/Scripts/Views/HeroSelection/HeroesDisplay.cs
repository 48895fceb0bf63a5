/*
 * In Start, creates one HeroItem from the prefab per available hero and initializes it with that
 * build. If nothing is selected yet, the first available hero becomes the current selection.
 */
using GuildHall.HeroSelection;
using GuildHall.MetaStateData;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.HeroSelection
{
    public class HeroesDisplay : UIBehaviour
    {
        [SerializeField]
        private GameObject _heroItemPrefab;

        protected override void Start()
        {
            base.Start();
            foreach(HeroBuild hero in MetaInformation.Instance.AvailableHeroes)
            {
                if (MetaInformation.Instance.CurrentlySelectedHero == null)
                    MetaInformation.Instance.CurrentlySelectedHero = hero;

                HeroItem item = Instantiate(_heroItemPrefab).GetComponent<HeroItem>();
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // this layout parent.
                item.transform.SetParent(transform, false);
                item.Initialize(hero);
            }
        }
    }
}
