/*
 * Keeps the current hero party in a single MonoBehaviour that persists across scene loads and is
 * reached through the static Instance. A newly awakened copy destroys the previous one and takes
 * its place. PackageHeroesQuickPlay fills the party from a demo level, and ClearHeroList empties
 * it.
 */
using SolroRel.DungeonSystem;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

namespace SolroRel.Adventures
{
    [System.Serializable]
    public class HeroPartyInformation : MonoBehaviour
    {
        private static HeroPartyInformation _instance;
        [SerializeField]
        private List<GameHeroData> _heroes;

        public ReadOnlyCollection<GameHeroData> Heroes
        {
            get
            {
                // PackageHeroesQuickPlay and ClearHeroList each swap in a new list, so a view
                // taken earlier keeps showing the old heroes.
                return _heroes.AsReadOnly();
            }
        }

        public static HeroPartyInformation Instance
        {
            get
            {
                return _instance;
            }
        }

        public static bool InstanceIsNull
        {
            get
            {
                return _instance == null;
            }
        }

        public void PackageHeroesQuickPlay(MainMenu.DemoLevels.DemoLevelData demoLevel)
        {
            _heroes = new List<GameHeroData>();
            foreach(var customHero in demoLevel.Heroes.Select(x => new GameHeroData(x.HeroUnitdata, x.ArmorItem, x.CrystalItem, x.TrinketItem, x.WeaponItem)))
            {
                _heroes.Add(customHero);
            }
        }

        public static void ClearHeroList()
        {
            if (!InstanceIsNull)
                _instance._heroes = new List<GameHeroData>();
        }

        private void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(_instance.gameObject);
            }
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }

        private void OnDestroy()
        {
            // Destroy is deferred. When a newer instance has replaced this one in Awake, this
            // check stops this OnDestroy from clearing the newer reference.
            if(_instance == this)
            {
                _instance = null;
                _heroes = new List<GameHeroData>();
            }
        }
    }
}
