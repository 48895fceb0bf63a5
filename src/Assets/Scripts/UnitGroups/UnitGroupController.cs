/*
 * Builds and tracks the groups that combat objects belong to, held in one static list shared by
 * every method here. Formation runs in stages: ungrouped spawn points and heroes get one group
 * each, then Consul primary and secondary leaders found squads that take in same-allegiance
 * neighbours by a recursive walk over adjacent squares, and leftover insignificant Consul units
 * join one shared pack. Broken squads are later dissolved into that pack, and rally checks pick
 * nearby rallyable Consul units for a leader.
 */
using System.Collections.Generic;
using System.Linq;
using SolroRel.Combat;
using SolroRel.GridSystem;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.UnitGroups
{
    public class UnitGroupController
    {
        /// <summary>
        /// Groups stay in this list until a merge, UnitGroupHasDisbanded or ClearAll removes them,
        /// so it carries over between calls.
        /// </summary>
        private static List<UnitGroup> _unitGroups = new List<UnitGroup>();

        /// <summary>
        /// Each stage takes only objects whose GroupStatus is None, and leaders with their islands
        /// come before packs, which get the insignificant units left over.
        /// </summary>
        public static void CreateNewSpawnUnitGroups()
        {
            Debug.Log ("UnitGroupController is creating new groups...");
            FormSpawnPointGroups();
            FormHeroGroups();
            FormPrimarySquads();
            FormSecondarySquads();
            FormPacks();
        }

        private static void FormSpawnPointGroups()
        {
            List<ISpawnPoint> newSpawnPointGroups = SpawnPointController.GetSpawnPoints().Where(spawnPoint => spawnPoint.GroupStatus == GroupStatus.None).ToList();
            for (int i = 0; i < newSpawnPointGroups.Count; ++i)
            {
                UnitGroup unitGroup = new UnitGroup(UnitGroupType.SpawnPoint, newSpawnPointGroups[i].Player);
                unitGroup.AddMember(newSpawnPointGroups[i]);
                _unitGroups.Add(unitGroup);
            }
        }

        private static void FormHeroGroups()
        {
            List<IUnitScript> newHeroGroups = UnitController.GetUnitsOfAllegiance(Allegiance.Heroes).Where(hero => hero.GroupStatus == GroupStatus.None).ToList();
            for (int i = 0; i < newHeroGroups.Count; ++i)
            {
                UnitGroup unitGroup = new UnitGroup(UnitGroupType.Hero, newHeroGroups[i].Player);
                unitGroup.AddMember(newHeroGroups[i]);
                _unitGroups.Add(unitGroup);
            }
        }

        private static void FormPrimarySquads()
        {
            List<IUnitScript> allConsuls = UnitController.GetUnitsOfAllegiance(Allegiance.Consul);
            // Each unassigned primary leader starts a squad with itself as leader; neighbours are
            // gathered only after all of these squads exist, by the sweep below.
            List<IUnitScript> primaryLeaders = allConsuls.Where(monster => monster.GroupStatus == GroupStatus.None && monster.Rank.IsPrimaryLeader()).ToList();
            for (int i = 0; i < primaryLeaders.Count; ++i)
            {
                UnitGroup unitGroup = new UnitGroup(UnitGroupType.Squad, primaryLeaders[i].Player);
                unitGroup.AddMember(primaryLeaders[i]);
                unitGroup.SetLeader(primaryLeaders[i]);
                _unitGroups.Add(unitGroup);
            }

            IslandsSquadFormationSweep();
        }

        private static void FormSecondarySquads()
        {
            List<IUnitScript> monsterUnits = UnitController.GetUnitsOfAllegiance(Allegiance.Consul);
            List<IUnitScript> secondaryLeaders = monsterUnits.Where(monster => monster.GroupStatus == GroupStatus.None && monster.Rank.IsSecondaryLeader()).ToList();
            for (int i = 0; i < secondaryLeaders.Count; ++i)
            {
                ICombatObject secondaryLeader = secondaryLeaders[i];
                // The list was filtered before the loop, so the status is read again here in case
                // the island walk of an earlier leader in this loop changed it.
                if (secondaryLeader.GroupStatus == GroupStatus.None)
                {
                    UnitGroup unitGroup = new UnitGroup(UnitGroupType.Squad, secondaryLeader.Player);
                    unitGroup.AddMember(secondaryLeader);
                    unitGroup.SetLeader(secondaryLeader);
                    _unitGroups.Add(unitGroup);

                    // Unlike primary squads, each secondary squad walks its island right away,
                    // before the next leader is considered.
                    CheckIslandForUnitGroup(unitGroup);
                }
            }

            IslandsSquadFormationSweep();
        }

        private static void IslandsSquadFormationSweep()
        {
            // Squads with no leader, or whose leader is no longer a valid target, are skipped
            // because the walk starts from the leader's grid point; this also covers squads from
            // earlier calls.
            List<UnitGroup> squadGroups = _unitGroups.Where(group => group != null && group.Type == UnitGroupType.Squad && group.Leader != null && group.Leader.IsValidTarget).ToList();
            for (int i = 0; i < squadGroups.Count; ++i)
            {
                CheckIslandForUnitGroup(squadGroups[i]);
            }
        }

        /// <summary>
        /// Starts a flood fill from the four squares orthogonally next to the leader; diagonal
        /// squares are reached only through an orthogonal neighbour.
        /// </summary>
        private static void CheckIslandForUnitGroup(UnitGroup unitGroup)
        {
            GridPoint unitPosition = unitGroup.Leader.GridPoint;
            WalkToSquare(unitPosition + NavDir.North.GetGridPoint(), unitGroup);
            WalkToSquare(unitPosition + NavDir.South.GetGridPoint(), unitGroup);
            WalkToSquare(unitPosition + NavDir.East.GetGridPoint(), unitGroup);
            WalkToSquare(unitPosition + NavDir.West.GetGridPoint(), unitGroup);
        }

        private static void WalkToSquare(GridPoint gridPoint, UnitGroup unitGroup)
        {
            ISquareScript tempSquare = DungeonController.GetSquareScript(gridPoint);
            // The walk stops at squares the dungeon lookup returns null for, empty squares, and
            // objects of another allegiance than the leader, so an island is a connected run of
            // same-side occupants.
            if (tempSquare == null || !tempSquare.IsOccupied || tempSquare.OccupyingObject.Allegiance != unitGroup.Leader.Allegiance) { return; }

            ICombatObject unit = tempSquare.OccupyingObject;
            // A unit that cannot join also ends the walk, and its neighbours are not explored from
            // it: with leader, A and B in a row, if A cannot join, B is added only when some other
            // joinable path reaches it.
            if (unit.CanJoinSquad)
            {
                unitGroup.AddMember(unit);

                WalkToSquare(gridPoint + NavDir.North.GetGridPoint(), unitGroup);
                WalkToSquare(gridPoint + NavDir.South.GetGridPoint(), unitGroup);
                WalkToSquare(gridPoint + NavDir.East.GetGridPoint(), unitGroup);
                WalkToSquare(gridPoint + NavDir.West.GetGridPoint(), unitGroup);
            }
        }

        private static void FormPacks()
        {
            List<IUnitScript> monsterUnits = UnitController.GetUnitsOfAllegiance(Allegiance.Consul);
            if (monsterUnits.Count == 0) { return; }

            // Every ungrouped insignificant Consul unit goes into the same pack, owned by the
            // first such unit's player when a new pack has to be made.
            List<ICombatObject> insignificantLeaders = monsterUnits.Where(monster => monster.GroupStatus == GroupStatus.None && monster.Rank == UnitRank.Insignificant).Cast<ICombatObject>().ToList();
            if (insignificantLeaders.Count == 0) { return; }

            AddMembersToPack(insignificantLeaders, insignificantLeaders[0].Player);
        }

        public static void RallyCheck(ICombatObject leader)
        {
            if (leader == null || !leader.IsValidTarget || leader.UnitGroup == null) { return; }

            List<IUnitScript> monsterUnits = UnitController.GetUnitsOfAllegiance(Allegiance.Consul);
            if (monsterUnits == null || monsterUnits.Count == 0) { return; }

            List<ICombatObject> rallyableUnits = monsterUnits.Where(unit => unit.IsValidTarget && unit.CanBeRallied).Cast<ICombatObject>().ToList();
            if (rallyableUnits.Count == 0) { return; }

            int rallyDistance = GetRallyDistanceByRank(leader.Rank);

            // Example: an Elite leader gets 6, so a rallyable unit at distance 6 is included and
            // one at 7 is not; ranks missing from GetRallyDistanceByRank give 0, so only units at
            // distance 0 can qualify.
            List<ICombatObject> unitsToRally = rallyableUnits.Where(unit => GridPoint.Distance(leader.GridPoint, unit.GridPoint) <= rallyDistance).ToList();
            if (unitsToRally.Count > 0)
            {
                CombatController.AddRallyAction(leader, unitsToRally.ToArray());
			}
        }

        private static int GetRallyDistanceByRank(UnitRank rank)
        {
            switch (rank)
            {
                case UnitRank.Boss:
                    return 8;

                case UnitRank.Miniboss:
                    return 8;

                case UnitRank.Elite:
                    return 6;

                case UnitRank.Minion:
                    return 4;

                default:
                    return 0;
            }
        }

        public static void MergeGroupMembersIntoPack(UnitGroup mergeGroup)
        {
            // Members are copied out before the group is cleared and removed from the list, then
            // added to the shared pack; the merged group's player is used only if no pack exists
            // yet.
            List<ICombatObject> allMergingUnitGroupMembers = mergeGroup.GetAllMembers();
            mergeGroup.ClearAllMembers();
            _unitGroups.Remove(mergeGroup);
            AddMembersToPack(allMergingUnitGroupMembers, mergeGroup.Player);
        }

        private static void AddMembersToPack(List<ICombatObject> members, IPlayer player)
        {
            // Only the first Pack in the list is used, so additions here all go into one group; a
            // new pack is made just when none exists.
            UnitGroup packGroup = GetPack();
            if (packGroup == null)
            {
                packGroup = new UnitGroup(UnitGroupType.Pack, player);
                _unitGroups.Add(packGroup);
            }

            for (int i = 0; i < members.Count; ++i)
            {
                packGroup.AddMember(members[i]);
            }
        }

        public static void HandleBrokenGroups()
        {
            // GetBrokenSquads returns a separate list, so merges can remove squads from the group
            // list while this loop runs.
            List<UnitGroup> squadGroups = GetBrokenSquads();
            for (int i = 0; i < squadGroups.Count; ++i)
            {
                MergeGroupMembersIntoPack(squadGroups[i]);
            }
        }

        public static void UnitGroupHasDisbanded(UnitGroup groupToRemove)
        {
            _unitGroups.Remove(groupToRemove);
        }

        public static List<UnitGroup> GetAllGroups()
        {
            // A copy is returned, so callers may iterate it while groups are added or removed here
            // without touching the internal list.
            return new List<UnitGroup>( _unitGroups);
        }

        private static UnitGroup GetPack()
        {
            return _unitGroups.FirstOrDefault(group => group.Type == UnitGroupType.Pack);
        }

        private static List<UnitGroup> GetBrokenSquads()
        {
            return _unitGroups.Where(group => group.Type == UnitGroupType.Squad && group.IsBroken).ToList();
        }

        public static List<ICombatObject> GetAllSquadLeaders()
        {
            return _unitGroups.Where(group => group.Type == UnitGroupType.Squad && group.Leader != null).Select(group => group.Leader).ToList();
        }

        public static int HeroCount()
        {
            return _unitGroups.Where(group => group.Type == UnitGroupType.Hero && !group.IsBroken).Count();
        }

        public static int SquadCount()
        {
            return _unitGroups.Where(group => group.Type == UnitGroupType.Squad && !group.IsBroken).Count();
        }

        public static int ConsulDiceTakerCount()
        {
            // Counts every spawn point group of any player plus squads whose leader
            // CanBeAssignedDice; unlike the two counts above, broken groups are not excluded.
            return _unitGroups.Where(group => group.Type == UnitGroupType.SpawnPoint || (group.Type == UnitGroupType.Squad && group.Leader.CanBeAssignedDice)).Count();
        }

        public static void ClearAllTurnOrderBindings()
        {
            for (int i = 0; i < _unitGroups.Count; ++i)
            {
                _unitGroups[i].ClearTurnOrderBinding();
            }
        }

        public static void ClearAll()
        {
            // Drops every group, so the next CreateNewSpawnUnitGroups starts from an empty list.
            _unitGroups.Clear();
        }
    }
}
