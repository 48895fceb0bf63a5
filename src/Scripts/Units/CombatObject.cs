/*
 * Base for grid combat objects. It tracks the owning player, square, squad membership, action dice
 * and turn and selection flags, and raises events that subscribers listen to. Group changes go
 * through JoinGroup and LeaveGroup, which keep the group's member list and this object's status in
 * step and fire OnStatsChanged. Derived classes supply rank, names, dice handling, combat
 * resolution, death and removal. PrepareUnitForRemoval gives them a shared teardown that frees the
 * square, notifies the group, clears status effects and drops every event subscriber.
 */
using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Adventures;
using SolroRel.Combat;
using SolroRel.DiceSystem;
using SolroRel.FloatingTextSystem;
using SolroRel.GridSystem;
using SolroRel.Targeting;
using SolroRel.UnitGroups;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Units
{
	public abstract class CombatObject : MonoBehaviour, ITargetable, ICombatObject, IDiceContributor
	{
		public event StatsChanged OnStatsChanged;

		public event UnitHasDied OnUnitDied;

		public event UnitWasRemoved OnUnitWasRemoved;

		public event SetActive OnSetActive;

		public event Selected OnSelected;

		public event MouseOver OnMouseOver;

		public event Focused WasFocused;
		
		public IPlayer Player
		{
			get
			{
				return this.player;
			}
		}

		public Allegiance Allegiance
		{
			get
			{
				// Without a player the allegiance is None, and ThisIsAValidTarget lets a None
				// source target anything.
				return (this.player != null) ? this.player.Allegiance : Allegiance.None;
			}
		}

		public GameObject GameObject
		{
			get
			{
				// Unity's overloaded == treats a destroyed object as null, so callers get a real
				// null instead of a destroyed reference.
				return (this.gameObject == null) ? null : this.gameObject;
			}
		}

		public GroupStatus GroupStatus
		{
			get
			{
				return this.groupStatus;
			}
		}

		public UnitGroup UnitGroup
		{
			get
			{
				return this.currentUnitGroup;
			}
		}

		public bool Scattering
		{
			get
			{
				return this.scattering;
			}
		}

		public bool CanJoinSquad
		{
			get
			{
				return this.GroupStatus == GroupStatus.None && this.Rank.CanJoinASquad();
			}
		}

		public bool CanBeRallied
		{
			get
			{
				// Besides unaffiliated units, scattering units and Insignificant members of a Pack
				// group can also be rallied, but only if their rank allows squads.
				return this.Rank.CanJoinASquad() && (this.Scattering || this.GroupStatus == GroupStatus.None ||
				                                     (this.UnitGroup != null && this.UnitGroup.Type == UnitGroupType.Pack && this.Rank == UnitRank.Insignificant));
			}
		}

		public ISquareScript CurrentSquare
		{
			get
			{
				return this.currentSquare;
			}
		}

		public GridPoint GridPoint
		{
			get
			{
				// currentSquare is null until SetSquare is called, so reading this earlier throws.
				return this.currentSquare.GridPoint;
			}
		}

		public bool HasActivatedThisRound
		{
			get
			{
				return this.hasActivatedThisRound;
			}
		}

		public bool ActivationInProgress
		{
			get
			{
				return this.activationInProgress;
			}
		}

		public bool Active
		{
			get
			{
				return this.active;
			}
		}

		public bool Selected
		{
			get
			{
				return this.selected;
			}
		}

		public bool MouseOver
		{
			get
			{
				return this.mouseOver;
			}
		}

		public ActionDiceFace AssignedDice
		{
			get
			{
				return this.assignedDice;
			}
		}

		public bool ShowAssignedDice
		{
			get
			{
				return this._showAssignedDice;
			}
		}

		public bool CanBeAssignedDice
		{
			get
			{
				// True only for ranks that take dice and only while the assigned face is None.
				return this.AssignedDice == ActionDiceFace.None && this.TakesActionDice;
			}
		}

		public bool ContributesActionDice
		{
			get
			{
				return this.Rank == UnitRank.Hero || this.Rank == UnitRank.Elite || this.Rank == UnitRank.Miniboss || this.Rank == UnitRank.Boss
				       || this.Rank == UnitRank.Spawner;
			}
		}

		public bool TakesActionDice
		{
			get
			{
				return this.Rank == UnitRank.Hero || this.Rank == UnitRank.Elite || this.Rank == UnitRank.Miniboss || this.Rank == UnitRank.Boss
				       || this.Rank == UnitRank.Spawner;
			}
		}

		public bool IsValidTarget
		{
			get
			{
				// Dead or removed objects stop being valid targets.
				return !this.dead && !this.wasRemoved;
			}
		}

		public IFloatingTextHost TextHost
		{
			get
			{
				return this.textHost;
			}
		}

		public IStatusEffectsHost Status
		{
			get
			{
				return this.status;
			}
		}

		public abstract string Name { get; }

		public abstract string DefaultName { get; }

		public abstract string UniqueID { get; }

		public abstract UnitRank Rank { get; }

		public void JoinGroup(UnitGroup newGroup)
		{
			// Rejoining the current group does nothing, so AddMember is not called twice for the
			// same group.
			if (this.currentUnitGroup == newGroup)
			{
				return;
			}
			if (this.currentUnitGroup != null)
			{
				// The old group drops this member before the new group adds it. Passing null just
				// leaves and sets the status to None.
				this.LeaveGroup(this.currentUnitGroup);
			}
			if (newGroup != null)
			{
				this.currentUnitGroup = newGroup;
				this.currentUnitGroup.AddMember(this);
				this.SetGroupStatus(GroupStatus.Member);
			}
		}
		
		public void LeaveGroup(UnitGroup groupWeAreLeaving)
		{
			// A request to leave a group other than the current one is ignored, so a stale group
			// reference cannot clear this object's membership.
			if (this.currentUnitGroup == groupWeAreLeaving)
			{
				if (this.currentUnitGroup != null)
				{
					this.currentUnitGroup.RemoveMember(this);
				}
				this.currentUnitGroup = null;
				this.SetGroupStatus(GroupStatus.None);
			}
		}
		
		public void WasPromotedToGroupLeader()
		{
			this.SetGroupStatus(GroupStatus.Leader);
		}

		private void SetGroupStatus(GroupStatus groupStatus)
		{
			this.groupStatus = groupStatus;
			// Every group status change notifies OnStatsChanged subscribers.
			this.OnStatChange();
		}

		protected void UpdateShowDiceAssignmentFlag()
		{
			if (this.Rank == UnitRank.Hero)
			{
				// Heroes always show their dice. Other ranks show them only when an adventure
				// manager exists and its difficulty setting allows seeing enemy dice.
				this._showAssignedDice = true;
			}
			else
			{
				this._showAssignedDice = !AdventureManager.InstanceIsNull && (AdventureManager.Instance.DifficultySetting != null
				                                                              && AdventureManager.Instance.DifficultySetting.SeeEnemyDiceAssignment);
			}
		}

		protected bool ThisIsAValidTarget(Allegiance sourceAllegiance, CombatActionData combatActionData)
		{
			if (sourceAllegiance == Allegiance.None)
			{
				// With no source allegiance, the target is accepted whatever the action allows.
				return true;
			}
			// Self is checked before allegiance. Otherwise the source would match its own
			// allegiance and be judged as an Ally.
			if (combatActionData.Source == this)
			{
				return combatActionData.CanTarget(ValidTargets.Self);
			}
			if (this.Allegiance == sourceAllegiance)
			{
				return combatActionData.CanTarget(ValidTargets.Ally);
			}
			// Allegiances differ here, so only the Opponent flag decides.
			return this.Allegiance != sourceAllegiance && combatActionData.CanTarget(ValidTargets.Opponent);
		}

		public abstract void AssignActionDice(ActionDiceFace newActionDice);

		protected abstract void ClearAllUnitCircles();

		protected abstract void ClearAssignedActionDice();

		public abstract IActionDiceData GetDiceData();

		public virtual CombatActionData GenerateAttackData(IAbilityComponent abilityComponent)
		{
			// The base object produces an empty attack. Derived classes override this to attack.
			return CombatActionData.Empty;
		}

		public abstract void ResolveCombatAbilityAction(ICombatObject source, CombatActionData combatActionData, AbilityAction abilityAction);

		public abstract void ResolveDirectCombatAction(ICombatObject source, DirectActionData directActionData);

		public abstract void ActivationComplete();

		public abstract void Death();

		public abstract void RemoveUnit();

		protected virtual void PrepareUnitForRemoval()
		{
			// Set first, so IsValidTarget is already false while the group and square are being
			// notified.
			this.wasRemoved = true;
			if (this.CurrentSquare != null)
			{
				this.CurrentSquare.ClearOccupation();
			}
			if (this.currentUnitGroup != null)
			{
				// The group is told of a death even when the object is only being removed.
				this.currentUnitGroup.MemberHasDied(this);
			}
			this.status.RemoveAllStatusEffects();
			this.ResetTurnProperties();
			// Subscribers are dropped here, so any death or removal event must be raised before
			// this call to be heard.
			this.ClearEvents();
			this.ClearAllUnitCircles();
		}

		protected abstract void AdjustCurrentHealth(int delta);

		public virtual void DirectHealthChange(int amount)
		{
			this.AdjustCurrentHealth(amount);
		}

		public virtual void DirectArmorChange(int amount)
		{
		}

		public void OnStatChange()
		{
			// The null check matters because raising an event with no subscribers would throw.
			if (this.OnStatsChanged != null)
			{
				this.OnStatsChanged();
			}
		}

		public virtual void SetSquare(ISquareScript squareScript)
		{
			this.currentSquare = squareScript;
		}

		public virtual void SetToActive()
		{
			// Repeated calls change nothing. No event is raised here; derived classes can call
			// InvokeOnSetActive.
			if (this.active)
			{
				return;
			}
			this.active = true;
		}

		public virtual void SetToInactive()
		{
			if (!this.active)
			{
				return;
			}
			this.active = false;
		}

		public virtual void Select()
		{
			if (this.selected)
			{
				return;
			}
			this.selected = true;
		}

		public virtual void Unselect()
		{
			if (!this.selected)
			{
				return;
			}
			this.selected = false;
			// Unselecting also clears hover. SetMouseOver does nothing in this base class.
			this.SetMouseOver(false);
		}

		public abstract void ResetTurnProperties();

		public virtual void SetMouseOver(bool mouseOver)
		{
		}

		public void Focus()
		{
			if (this.WasFocused != null)
			{
				// Always reports true; there is no matching unfocus call.
				this.WasFocused(true);
			}
		}

		public void AssignTextHost(IFloatingTextHost textHost)
		{
			this.textHost = textHost;
		}

		protected void InvokeOnDeathEvent()
		{
			if (this.OnUnitDied != null)
			{
				this.OnUnitDied();
			}
		}

		protected void InvokeOnRemovedEvent()
		{
			if (this.OnUnitWasRemoved != null)
			{
				this.OnUnitWasRemoved();
			}
		}

		protected void InvokeOnSetActive()
		{
			if (this.OnSetActive != null)
			{
				this.OnSetActive(this.Active);
			}
		}

		protected void InvokeOnSelected()
		{
			if (this.OnSelected != null)
			{
				this.OnSelected(this.Selected);
			}
		}

		protected void InvokeOnMouseOver()
		{
			if (this.OnMouseOver != null)
			{
				this.OnMouseOver(this.MouseOver);
			}
		}

		protected virtual void ClearEvents()
		{
			this.OnStatsChanged = null;
			this.OnUnitDied = null;
			this.OnUnitWasRemoved = null;
			this.OnSetActive = null;
			this.OnSelected = null;
			this.OnMouseOver = null;
			this.WasFocused = null;
		}

		protected IPlayer player;
		protected GroupStatus groupStatus;
		protected UnitGroup currentUnitGroup;
		protected bool scattering;
		protected GameObject scatterParticle;
		protected bool showingScatterEffect;
		protected ISquareScript currentSquare;
		protected bool occupiesSquare = true;
		/// <summary>
		/// Starts true, so a new object counts as already activated this round until a derived
		/// class clears it.
		/// </summary>
		protected bool hasActivatedThisRound = true;
		/// <summary>
		/// Dice are shown by default until UpdateShowDiceAssignmentFlag applies the rank and
		/// difficulty rule.
		/// </summary>
		private bool _showAssignedDice = true;
		protected bool activationInProgress;
		protected bool active;
		protected bool selected;
		protected bool mouseOver;
		protected ActionDiceFace assignedDice;
		protected bool dead;
		protected bool wasRemoved;

		[Header("Graphics")]
		[SerializeField]
		protected Transform graphicsRoot;

		protected IFloatingTextHost textHost;

		protected IStatusEffectsHost status;
	}
}
