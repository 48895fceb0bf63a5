/*
 * Represents one entry in the turn order for a player's unit group: the rolled initiative, the
 * bound group and three state flags (activated, dead, broken). Every state change goes through
 * TokenStateHasChanged, which pushes the flags to the attached TurnOrderUIIcon when one is set.
 * BindGroup links both ways by also calling the group's BindToToken with this token.
 */
using SolroRel.UnitGroups;
using UnityEngine;

namespace SolroRel.TurnOrderSystem
{
	public class TurnOrderToken
	{
		private IPlayer _player;
		private int _initiativeValue;
		private UnitGroupType _groupType;
		private UnitGroup _boundGroup;
		private TurnOrderUIIcon _uiIcon;

		private bool _activated;
		private bool _dead;
		private bool _broken;

		#region Instantiation

		public TurnOrderToken(IPlayer player, UnitGroupType groupType)
		{
			_player = player;
			_groupType = groupType;
		}

		#endregion // End Instantiation

		#region Public Variables

		public IPlayer Player
		{
			get { return _player; }
		}

		public int InitiativeValue
		{
			get { return _initiativeValue; }
		}

		public UnitGroupType GroupType
		{
			get { return _groupType; }
		}

		public UnitGroup BoundGroup
		{
			get { return _boundGroup; }
		}

		public Sprite Icon
		{
			get { return _uiIcon != null ? _uiIcon.NormalSprite : null; }
		}

		public bool BoundToGroup
		{
			get { return !(BoundGroup == null); }
		}

		public bool CanBeActivated
		{
			// Being broken does not stop a token from activating; only the activated and dead
			// flags count.
			get { return !HasActivated && !IsDead; }
		}

		public bool HasActivated
		{
			get { return _activated; }
		}

		public bool IsDead
		{
			get { return _dead; }
		}

		public bool IsBroken
		{
			get { return _broken; }
		}

		#endregion // End Public Variables

		#region Public Functions

		public void SetUIIcon(TurnOrderUIIcon uiIcon)
		{
			_uiIcon = uiIcon;
			TokenStateHasChanged();
		}

		/// <summary>
		/// Pack and spawn-point tokens get the fixed values -1 and -2, which are below every rolled
		/// value. Other groups roll 0 to 100, because Random.Range with int arguments excludes the
		/// upper bound of 101; heroes then add 12, which gives a range of 12 to 112.
		/// </summary>
		public void RollInitiative()
		{
			if(GroupType == UnitGroupType.Pack)
			{
				_initiativeValue = -1;
			}
			else if(GroupType == UnitGroupType.SpawnPoint)
			{
				_initiativeValue = -2;
			}
			else
			{
				_initiativeValue = Random.Range(0, 101);

				// Heroes get an initiative bonus
				if(GroupType == UnitGroupType.Hero)
				{
					_initiativeValue += 12;
				}
			}
		}

		public void BindGroup(UnitGroup unitGroup)
		{
			// Binding the same group again returns early, so BindToToken isn't called twice.
			// Binding a different group over an existing one only logs a warning, and the new
			// group then replaces the old one.
			if(ReferenceEquals(_boundGroup, unitGroup))
				return;

			if(_boundGroup != null)
			{
				Debug.LogWarning(string.Format("Warning! Trying to assign new unit group ({0}) to a turn order token but our group assignment ({1}) isn't null!", unitGroup.Type, BoundGroup.Type));
			}

			_boundGroup = unitGroup;
			_boundGroup.BindToToken(this);
		}

		/// <summary>
		/// Marks the token activated once the bound group has no non-activated members left. This
		/// never clears the flag, so only SetActivatedState can reset it. The icon is refreshed in
		/// either case.
		/// </summary>
		public void UpdateActivatedState()
		{
			if(BoundGroup != null && BoundGroup.NonActivatedMemberCount == 0)
			{
				_activated = true;
			}

			TokenStateHasChanged();
		}

		public void SetActivatedState(bool activated)
		{
			_activated = activated;
			TokenStateHasChanged();
		}

		public void SetTokenAsDead()
		{
			_dead = true;
			TokenStateHasChanged();
		}

		public void SetTokenToBroken()
		{
			_broken = true;
			TokenStateHasChanged();
		}

		#endregion // End Public Functions

		private void TokenStateHasChanged()
		{
			if(_uiIcon != null)
			{
				_uiIcon.UpdateState(HasActivated, IsDead, IsBroken);
			}
		}
	}
}
