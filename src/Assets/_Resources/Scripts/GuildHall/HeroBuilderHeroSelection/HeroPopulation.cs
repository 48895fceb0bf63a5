/*
 * Fills the hero selection UI with one token per hero in the shared available-heroes list,
 * creating them once in Awake.
 */
namespace GuildHall.HeroBuilderHeroSelection
{
    using MetaStateData;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using ReusableScripts.Generic;
    using Meta.MetaInformation;
    public class HeroPopulation : UIBehaviour
    {
        [SerializeField]
        private GameObject _heroTokenPrefab;
        [SerializeField]
        private Transform _tokenParent;

        protected override void Awake()
        {
            base.Awake();
            foreach (HeroBuild hero in Singleton<MetaInformation>.Instance.AvailableHeroes)
            {
                HeroToken token = Instantiate(this._heroTokenPrefab).GetComponent<HeroToken>();
                // Passing false keeps the prefab's local layout values instead of preserving its
                // world position under the new parent.
                token.transform.SetParent(_tokenParent, false);
                token.Initialize(hero);
            }
        }
    }
}
