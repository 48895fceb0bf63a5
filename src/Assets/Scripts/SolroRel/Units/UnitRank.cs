/*
 * Defines the unit ranks, plus extension methods that score a rank and place it in leader and
 * squad roles by looking it up in fixed arrays with Linq Contains.
 */
using System.Linq;

namespace SolroRel.Units
{
    public enum UnitRank
    {
        NONE = 0,
        /// <summary>
        /// None is an alias of NONE, and both are 0, so Invalid is 1 and Hero is 8.
        /// </summary>
        None = NONE,
        Invalid,
        Insignificant,
        Minion,
        Elite,
        Miniboss,
        Boss,
        Spawner,
        Hero
    }

    public static class UnitRankExtention
    {
        private static UnitRank[] _primaryLeaders = new UnitRank[]
        {
            UnitRank.Boss,
            UnitRank.Miniboss,
            UnitRank.Elite
        };

        private static UnitRank[] _secondaryLeaders = new UnitRank[]
        {
            UnitRank.Minion
        };

        private static UnitRank[] _squadMembers = new UnitRank[]
        {
            UnitRank.Minion,
            UnitRank.Insignificant
        };

        public static int GetRankValue(this UnitRank unitRank)
        {
            // Higher ranks score lower, from Insignificant at 10 down to Boss at 1. NONE falls to
            // the default and scores 0, like Invalid.
            switch(unitRank)
            {
                case UnitRank.Invalid: return 0;
                case UnitRank.Insignificant: return 10;
                case UnitRank.Minion: return 5;
                case UnitRank.Elite: return 3;
                case UnitRank.Miniboss: return 2;
                case UnitRank.Boss: return 1;
                case UnitRank.Spawner: return 2;
                case UnitRank.Hero: return 1;
                default: return 0;
            }
        }

        public static bool IsPrimaryLeader(this UnitRank unitRank)
        {
            return _primaryLeaders.Contains(unitRank);
        }

        /// <summary>
        /// Minion is in both this list and the squad list, so it returns true for both checks.
        /// </summary>
        public static bool IsSecondaryLeader(this UnitRank unitRank)
        {
            return _secondaryLeaders.Contains(unitRank);
        }

        public static bool CanJoinASquad(this UnitRank unitRank)
        {
            return _squadMembers.Contains(unitRank);
        }
    }

}
