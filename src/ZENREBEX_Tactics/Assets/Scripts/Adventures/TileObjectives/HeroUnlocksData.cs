/*
 * Inspector-serialized pair of arrays: heroes to unlock and hero units to lock. Both start empty
 * rather than null, so callers can loop over them without null checks.
 */
using CharacterData.Hero;
using SolroRel.Adventures;
using UnityEngine;

namespace SolroRel.TileObjectives
{
    [System.Serializable]
    public class HeroUnlocksData
    {
        [SerializeField]
        GameHeroData[] _unlockedHeroes = new GameHeroData[0];
        public GameHeroData[] UnlockedHeroes { get { return _unlockedHeroes; } }

        [SerializeField]
        HeroUnitData[] _heroesToLock = new HeroUnitData[0];
        public HeroUnitData[] HeroesToLock { get { return _heroesToLock; } }
    }
}
