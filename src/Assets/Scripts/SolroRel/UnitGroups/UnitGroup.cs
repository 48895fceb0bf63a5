/*
 * Tracks one group of combat objects for a player: its members, its leader, and whether it has
 * broken or disbanded. Adding a member, removing one or changing the leader re-sorts the list so
 * the leader comes first, followed by the others from highest to lowest rank. Removing a member
 * can set off a chain of events. A squad that loses its leader promotes a ranked member, or
 * scatters if no member qualifies. A group left empty disbands. Broken and disbanded groups ask
 * the turn order for a token if they have none, and mark that token. The UI highlight flags are
 * cached and pushed to every member whenever they change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SolroRel.Units;
using SolroRel.TurnOrderSystem;

namespace SolroRel.UnitGroups
{
    public class UnitGroup
    {
        #region Properties
        private UnitGroupType _unitGroupType   = UnitGroupType.Hero;

        private ICombatObject _leader          = null;
        private List<ICombatObject> _members   = new List<ICombatObject>();

        private bool _broken                   = false;
        private bool _disbanded                = false;
        private IPlayer _player                = null;
        /// <summary>
        /// Set through BindToToken and cleared through ClearTurnOrderBinding. It stays null until
        /// the turn order assigns a token.
        /// </summary>
        private TurnOrderToken _boundToken  = null;

        private bool _highlightMembers         = false;
        private bool _groupIsSelected          = false;
        private bool _groupIsActive            = false;
        #endregion

        #region Constructor
        public UnitGroup(UnitGroupType unitGroupType, IPlayer player)
        {
            _unitGroupType   = unitGroupType;
            _player          = player;
        }
        #endregion

        #region Public Properties
        public UnitGroupType Type                  { get { return _unitGroupType; } }
        public ICombatObject Leader                 { get { return _leader; } }

        public bool IsBroken                       { get { return _broken; } }
        public bool WasDisbanded                   { get { return _disbanded; } }
        public IPlayer Player                      { get { return _player; } }

        /// <summary>
        /// The eligible list is rebuilt on every read.
        /// </summary>
        public int NonActivatedMemberCount         { get { return GetMembersThatCanBeActivated().Count; } }
        public bool BoundToToken                 { get { return (_boundToken != null); } }

        public bool HighlightMembers               { get { return _highlightMembers; } }
        public bool GroupIsSelected                { get { return _groupIsSelected; } }
        public bool GroupIsActive                  { get { return _groupIsActive; } }
        #endregion

        #region Membership
        /// <summary>
        /// Recomputes the flags from the current members. Every member is told through OnStatChange
        /// only when a stored flag changes. Mouse-over is not stored, so it matters only through
        /// highlightMembers.
        /// </summary>
        public void UpdateGroupState()
        {
            bool groupIsActive      = _members.Any((ICombatObject unit) => unit is IUnitScript && (unit as IUnitScript).Active);
            bool groupIsSelected    = _members.Any((ICombatObject unit) => unit is IUnitScript && (unit as IUnitScript).Selected);
            bool groupMouseOver     = _members.Any((ICombatObject unit) => unit is IUnitScript && (unit as IUnitScript).MouseOver);
            bool highlightMembers   = groupIsActive || groupIsSelected || groupMouseOver;

            if (highlightMembers != _highlightMembers || groupIsActive != _groupIsActive || groupIsSelected != _groupIsSelected)
            {
                _highlightMembers   = highlightMembers;
                _groupIsActive      = groupIsActive;
                _groupIsSelected    = groupIsSelected;

                for(int i = 0; i < _members.Count; i++)
                {
                    _members[i].OnStatChange();
                }
            }
        }

        #region Group Combat Effects
        /// <summary>
        /// The two log messages differ only in whether the dead member was the leader. Both paths
        /// then run the full removal in RemoveMember.
        /// </summary>
        public void MemberHasDied(ICombatObject deadMember)
        {
            if (deadMember == Leader)
            {
                Debug.Log(string.Format("小队头领{0}已死亡！", deadMember.Name));
            }
            else
            {
                Debug.Log(string.Format("小队成员{0}已死亡！", deadMember.Name));
            }

            RemoveMember(deadMember);
        }
        #endregion

        public bool HasMember(ICombatObject member)
        {
            return _members.Contains(member);
        }

        public void AddMember(ICombatObject newMember)
        {
            // Null members, invalid targets and members already in the list are ignored, so a
            // member appears at most once.
            if (newMember == null || !newMember.IsValidTarget || _members.Contains(newMember))
            {
                return;
            }

            _members.Add(newMember);
            SortMembersByRank();

            // The member is told it has joined only after the list is updated and sorted.
            newMember.JoinGroup(this);
        }

        /// <summary>
        /// The steps run in a fixed order: remove the member, clear the leader if it was the one
        /// removed, re-sort, notify the member, then refresh the flags. After that, the leader
        /// check and the empty check run.
        /// </summary>
        public void RemoveMember(ICombatObject memberToRemove)
        {
            if (!_members.Contains(memberToRemove))
            {
                return;
            }

            _members.Remove(memberToRemove);

            if (memberToRemove == _leader)
            {
                _leader = null;
            }

            SortMembersByRank();
            memberToRemove.LeaveGroup(this);

            UpdateGroupState();
            // This also fires when the group never had a leader. For a squad, promotion is then
            // tried after every removal.
            if (_leader == null || !_leader.IsValidTarget)
            {
                LeaderWasRemoved();
            }

            // When the last member leaves, Scatter returns early because the list is empty, and
            // the group disbands instead.
            if (_members.Count == 0)
            {
                Disband();
            }
        }

        /// <summary>
        /// LINQ's OrderBy is stable, so the second sort puts the leader first and keeps the
        /// descending rank order among the rest. For example, with ranks 3, 5 and 1 and the rank-1
        /// member as leader, the order becomes leader, 5, 3.
        /// </summary>
        private void SortMembersByRank()
        {
            if (_members.Count > 1)
            {
                _members = _members.OrderByDescending(member => member.Rank)
                                   .OrderBy(member => member == Leader ? 0 : 1)
                                   .ToList();
            }
        }
        #endregion

        #region Leadership
        private void LeaderWasRemoved()
        {
            _leader = null;

            // Only squads replace their leader. Other group types simply stay without one.
            if (_unitGroupType == UnitGroupType.Squad)
            {
                PromoteNewLeaderOrScatter();
            }
        }

        private void PromoteNewLeaderOrScatter()
        {
            List<ICombatObject> suitableLeaders = GetSuitableLeaders();

            if (suitableLeaders.Count > 0)
            {
                // GetSuitableLeaders sorts by descending rank, so the highest-ranked eligible
                // member becomes leader.
                SetLeader(suitableLeaders[0]);
            }
            else
            {
                Scatter();
            }
        }

        private List<ICombatObject> GetSuitableLeaders()
        {
            return _members.Where(member => member.Rank.IsPrimaryLeader() || member.Rank.IsSecondaryLeader())
                           .OrderByDescending(x => x.Rank)
                           .ToList();
        }

        /// <summary>
        /// Ignores a null candidate, an invalid target, or anyone who is not already a member. A
        /// leader must be added with AddMember first.
        /// </summary>
        public void SetLeader(ICombatObject newLeader)
        {
            if (newLeader == null || !newLeader.IsValidTarget)
            {
                return;
            }

            if (!_members.Contains(newLeader))
            {
                return;
            }

            _leader = newLeader;
            _leader.WasPromotedToGroupLeader();

            // Re-sorting moves the new leader to the front of the list.
            SortMembersByRank();
        }
        #endregion

        #region Broken / Disbanded States
        private void Scatter()
        {
            // A group breaks at most once. Later calls do nothing.
            if (_broken)
            {
                return;
            }

            if (_members.Count == 0)
            {
                return;
            }

            _broken = true;

            #region Break Turn Order Token
            // Without a token, the group asks the turn order for one first. The token is marked
            // only if one ends up bound.
            if (_boundToken == null)
            {
                TurnOrder.Instance.GetBrokenTokenAssignment(this);
            }

            if (_boundToken != null)
            {
                _boundToken.SetTokenToBroken();
            }
            #endregion
            // Units are put into the scatter state only while the group controller reports at
            // least one squad.
            if (UnitGroupController.SquadCount() > 0)
            {
                for (int i = 0; i < _members.Count; i++)
                {
                    if (_members[i] is UnitScript)
                    {
                        (_members[i] as UnitScript).SetScatterState(true);
                    }
                }
            }
        }

        private void Disband()
        {
            // Disbanding is also one-time. The turn order token is found or assigned the same way
            // as in Scatter, but is marked dead instead.
            if (_disbanded)
            {
                return;
            }

            _disbanded = true;

            #region Remove Turn Order Token
            if (_boundToken == null)
            {
                TurnOrder.Instance.GetDisbandingTokenAssignment(this);
            }

            if (_boundToken != null)
            {
                _boundToken.SetTokenAsDead();
            }
            #endregion

            // Members are released before the controller is told, so the group it receives is
            // already empty.
            ClearAllMembers();

            UnitGroupController.UnitGroupHasDisbanded(this);
        }
        #endregion

        #region Turn Order System
        /// <summary>
        /// Every member is told it has left before the list is cleared and the leader reset.
        /// </summary>
        public void ClearAllMembers()
        {
            for (int i = 0; i < _members.Count; i++)
            {
                _members[i].LeaveGroup(this);
            }

            _members.Clear();
            _leader = null;
        }

        public void BindToToken(TurnOrderToken turnOrderToken)
        {
            // Binding the same token again does nothing. Binding a different token over an
            // existing one logs a warning but still replaces it.
            if (_boundToken == turnOrderToken)
            {
                return;
            }

            if (_boundToken != null)
            {
                Debug.LogWarning(string.Format("Assigning new turn order token to group, but it still has an assignment!"));
            }

            _boundToken = turnOrderToken;
        }

        public void ClearTurnOrderBinding()
        {
            _boundToken = null;
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns a new list of members that are still valid targets, in leader-then-rank order.
        /// </summary>
        public List<ICombatObject> GetAllMembers()
        {
            return _members.Where(member => member.IsValidTarget).ToList();
        }

        public List<IUnitScript> GetAllUnitMembers()
        {
            return _members.Where(member => member is IUnitScript && member.IsValidTarget)
                           .Cast<IUnitScript>()
                           .ToList();
        }

        /// <summary>
        /// Because of the sort order, the leader is returned first if it can still activate,
        /// otherwise the highest-ranked eligible member. Returns null when no member can activate.
        /// </summary>
        public ICombatObject NextMemberToActivate()
        {
            List<ICombatObject> activeMembers = GetMembersThatCanBeActivated();

            if (activeMembers.Count > 0)
            {
                return activeMembers[0];
            }

            return null;
        }

        private List<ICombatObject> GetMembersThatCanBeActivated()
        {
            // A member is eligible only if it has not activated this round, is not activating
            // right now, and is still a valid target.
            return _members.Where(member => !member.HasActivatedThisRound && !member.ActivationInProgress && member.IsValidTarget)
                           .ToList();
        }

        #endregion
    }
}
