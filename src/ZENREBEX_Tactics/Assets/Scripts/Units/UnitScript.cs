/*
 * Runs one board unit through an encounter. Setup is expected to run before Start: it stores the
 * data, creates the status host, applies the difficulty, sets the starting health and armor, and
 * builds the animation controller and circles. Start then requests the floating UI and the unit
 * card. Stat properties combine the scaled base values with the status modifiers each time they
 * are read, and current health is stored on the unit data. Incoming actions arrive through
 * ResolveCombatAbilityAction or ResolveDirectCombatAction; when health reaches zero, a death
 * action is queued with the combat controller.
 */
using CharacterData;
using CharacterData.Hero;
using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Adventures;
using SolroRel.AI;
using SolroRel.Combat;
using SolroRel.CombatEvent;
using SolroRel.DiceSystem;
using SolroRel.GameStates;
using SolroRel.SFX;
using SolroRel.ThoughtBubbles;
using SolroRel.UI;
using SolroRel.UI.UnitUI;
using SolroRel.VFX;
using SolroRel.Zones;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SolroRel.Units
{
    /// <summary>
    /// A hero or monster on the board. Each round it may move once and act once; incoming damage is taken by its
    /// block first, then by its armor, then by its health. Its stats come from its UnitData, scaled by the difficulty
    /// and modified by its status effects. Heroes draw aggro, which the AI uses to choose its targets.
    /// </summary>
    public class UnitScript : CombatObject, ICombatObject, IDiceContributor, IUnitScript
    {
        /// <summary>
        /// AdjustAggro keeps aggro within 0..9; for example 8 plus 3 gives 9.
        /// </summary>
        private const int MAX_AGGRO = 9;
        /// <summary>
        /// TriggerHealAggro adds this much aggro.
        /// </summary>
        private const int HEAL_AGGRO = 1;

        [Header("Main Components")]
        [SerializeField]
        protected UnitCircle selectionCircle;               // Circle underneath that indicates the unit within is the selected unit for the player
        [SerializeField]
        protected UnitCircle activationCircle;              // Circle underneath that indicates the unit within has not activated this round

        protected UnitData unitData;
        protected UnitAnimationController animationController;

        protected int healthTotal;                          // Health, armor and movement of the data, scaled by the difficulty
        protected int armorBase;
        protected int movementAmount;
        /// <summary>
        /// Can hold more than MaxArmor once an armor modifier drops; CurrentArmor caps the value
        /// when it is read.
        /// </summary>
        protected int currentArmor;
        protected int spentBlock;                           // Block used up this round
        /// <summary>
        /// Kept within 0..MAX_AGGRO by AdjustAggro, and left untouched by ResetTurnProperties, so
        /// aggro carries over from round to round.
        /// </summary>
        protected int currentAggro;
        /// <summary>
        /// Set by CompletedMoveActivation and CompletedActionActivation, and cleared by
        /// ResetTurnProperties.
        /// </summary>
        protected bool movedThisTurn;
        protected bool performedActionThisTurn;

        protected Color activeColor = Color.white;
        protected Color teamColor = Color.white;

        #region NAME, RANK, WORLDPOS

        public override string Name
        {
            // Gives "Unit" before Setup has stored any data.
            get { return unitData != null ? unitData.Name : "Unit"; }
        }

        public override string DefaultName
        {
            get { return unitData != null ? unitData.DefaultName : Name; }
        }

        public override string UniqueID
        {
            get { return unitData != null ? unitData.Identifier : string.Empty; }
        }

        public override UnitRank Rank
        {
            // Unlike Name, this reads unitData directly, so it needs Setup to have run.
            get { return unitData.Rank; }
        }

        public Vector3 WorldPos
        {
            get { return transform.position; }
        }

        public Transform UnitGraphicsTransform
        {
            get { return graphicsRoot; }
        }

        public bool IsNPC
        {
            get
            {
                // True only for a hero whose base data is a HeroUnitData flagged as an NPC;
                // monsters give false.
                HeroData heroData = unitData as HeroData;
                HeroUnitData heroUnitData = heroData != null ? heroData.GameHeroData.BaseHeroData as HeroUnitData : null;
                return heroUnitData != null && heroUnitData.IsNpc;
            }
        }

        /// <summary>
        /// The unit now stands on the square: the combat events tell the listeners (a leader's rally, the objectives'
        /// zones) that it entered it.
        /// </summary>
        public override void SetSquare(ISquareScript squareScript)
        {
            // base.SetSquare runs first, so the event is raised after the unit has its new square.
            base.SetSquare(squareScript);
            CombatEvents.UnitEnteredSquare(this);
        }

        #endregion

        #region COMBAT PROPERTY INTERFACE IMPLEMENTATION

        public int CurrentHealth
        {
            // The stored health can exceed the maximum once a health modifier drops; for example,
            // 10 stored with the maximum down to 8 reads as 8.
            get { return Mathf.Min(unitData.CurrentHealth, MaxHealth); }
        }

        public int MaxHealth
        {
            // Never below 1, which also keeps HealthPercent from dividing by zero; for example, a
            // total of 5 with a modifier of -7 gives 1.
            get { return Mathf.Max(1, healthTotal + Status.HealthModification); }
        }

        public float HealthPercent
        {
            get { return (float)CurrentHealth / MaxHealth; }
        }

        public int CurrentArmor
        {
            get { return Mathf.Min(currentArmor, MaxArmor); }
        }

        public int MaxArmor
        {
            get { return Mathf.Max(0, armorBase + Status.ArmorModification); }
        }

        public int BlockAmount
        {
            // Block comes only from status modifiers, less what was spent this round; for example,
            // a modifier of 3 with 2 spent leaves 1.
            get { return Mathf.Max(0, Status.BlockModification - spentBlock); }
        }

        public int MovementRange
        {
            get { return Mathf.Max(0, movementAmount + Status.MovementModification); }
        }

        public int CurrentAggro
        {
            get { return currentAggro; }
        }

        public bool MovedThisTurn
        {
            get { return movedThisTurn; }
        }

        public bool PerformedActionThisTurn
        {
            get { return performedActionThisTurn; }
        }

        public bool HasActionsLeft
        {
            // Stays true until both the move and the action are done.
            get { return !movedThisTurn || !performedActionThisTurn; }
        }

        #endregion

        #region INITIALIZATION

        private void Awake()
        {
            useGUILayout = false;       // Prevent GUILayout hitches during runtime
        }

        public void Setup(UnitData unitData, IPlayer player, GameObject unitGraphicsObj)
        {
            // Note: The start position of the unit is set during instantiation by the square it spawns on

            this.unitData = unitData;
            this.player = player;

            // Marks the unit as one that takes up its square.
            occupiesSquare = true;
            name = unitData.Name;
            status = new StatusEffectsHost(this);

            // Must run before the health and armor lines below, because it fills healthTotal and
            // armorBase.
            ApplyDifficulty();

            HeroData heroData = unitData as HeroData;
            // A hero with a spawn health above 0 starts with it, capped at the total; for example,
            // spawn 12 with a total of 10 starts at 10. Everyone else starts at the full total.
            unitData.CurrentHealth = heroData != null && heroData.SpawnHealth > 0 ? Mathf.Min(heroData.SpawnHealth, healthTotal) : healthTotal;
            currentArmor = armorBase;

            // Parents the graphics under graphicsRoot with zero offset and rotation, so the
            // graphics and facing methods below move them.
            if (unitGraphicsObj)
            {
                unitGraphicsObj.transform.parent = graphicsRoot;
                unitGraphicsObj.transform.localPosition = Vector3.zero;
                unitGraphicsObj.transform.localEulerAngles = Vector3.zero;
            }

            animationController = gameObject.AddComponent<UnitAnimationController>();
            // With no graphics object, the animation controller gets a null Animator.
            animationController.Setup(unitGraphicsObj ? unitGraphicsObj.GetComponentInChildren<Animator>() : null);

            UpdateShowDiceAssignmentFlag();
            SetupUnitCircles();
        }

        /// <summary>
        /// Used to set up the FloatingUnitUI and the unit card, which rely on the unit being set up.
        /// </summary>
        private void Start()
        {
            FloatingUIController.RequestUnitUI(this);
            UICardController.RequestUnitCard(this);
        }

        /// <summary>
        /// Scales the health, armor and movement of the data by the difficulty chosen for the adventure: heroes by
        /// the player modifiers, everything else by the enemy modifiers.
        /// </summary>
        private void ApplyDifficulty()
        {
            // Starts from the raw values, so the unit keeps them unscaled when no difficulty is
            // set.
            healthTotal = unitData.HealthTotal;
            armorBase = unitData.ArmorBase;
            movementAmount = unitData.MovementAmount;

            if (AdventureManager.InstanceIsNull || AdventureManager.Instance.DifficultySetting == null)
            {
                return;
            }

            var difficulty = AdventureManager.Instance.DifficultySetting;
            bool hero = unitData is HeroData;
            // For example, a health of 7 with a modifier of 1.5 gives 10.5, which Mathf.RoundToInt
            // rounds to the even 10.
            healthTotal = Mathf.RoundToInt(healthTotal * (hero ? difficulty.PlayerHealthStatModifier : difficulty.EnemyHealthStatModifier));
            armorBase = Mathf.RoundToInt(armorBase * (hero ? difficulty.PlayerArmorStatModifier : difficulty.EnemyArmorStatModifier));
            movementAmount = Mathf.RoundToInt(movementAmount * (hero ? difficulty.PlayerMovementStatModifier : difficulty.EnemyMovementStatModifier));
        }

        #endregion

        public override void SetMouseOver(bool mouseOver)
        {
            // A unit that is not a valid target keeps its mouse-over state and raises no event.
            if (!IsValidTarget)
            {
                return;
            }

            this.mouseOver = mouseOver;
            InvokeOnMouseOver();
        }

        #region ABILITIES AND AI

        public IAbility StandardAttack
        {
            get { return unitData.StandardAttack; }
        }

        public List<IAbility> GetAbilities(AbilityTriggerType triggerType)
        {
            return unitData.GetAbilities(triggerType);
        }

        /// <summary>
        /// The abilities of a trigger type that the unit can use with the action dice assigned to it.
        /// </summary>
        public List<IAbility> GetActiveAbilities(AbilityTriggerType triggerType)
        {
            // Skips null entries and keeps only the abilities that report themselves castable with
            // the die now assigned.
            return GetAbilities(triggerType).Where(ability => ability != null && ability.IsCastable(AssignedDice)).ToList();
        }

        public int AbilitiesThatMatchCastingRequirementCount(ActionDiceFace actionDiceFace)
        {
            // Counts over all of the unit's abilities, not one trigger type, matching the face
            // exactly.
            return unitData.GetAllAbilities().Count(ability => ability != null && ability.CastingRequirement == actionDiceFace);
        }

        /// <summary>
        /// Queues every component of the usable abilities of a trigger type, aimed at the unit's own square.
        /// </summary>
        public void TriggerPassiveAbilities(AbilityTriggerType triggerType)
        {
            // Each component is queued as its own action, with its damage zone worked out from the
            // unit's current square.
            List<IAbility> abilities = GetActiveAbilities(triggerType);
            for (int i = 0; i < abilities.Count; i++)
            {
                for (int c = 0; c < abilities[i].Length; c++)
                {
                    IAbilityComponent abilityComponent = abilities[i].Get(c);
                    CombatController.AddPassiveAbilityAction(this, abilityComponent, currentSquare,
                        GridZoneController.GetDamageZoneGridPoints(currentSquare.GridPoint, abilityComponent));
                }
            }
        }

        public List<IAgentAction> GetAIMoveActions()
        {
            return unitData.MoveActions;
        }

        public List<IAgentAction> GetAIAimedActions()
        {
            return unitData.AimedActions;
        }

        public List<AITarget> GetAITargetPrioritiesForGoal(GoalType goalType)
        {
            // Any goal type other than offensive or defensive uses the neutral list.
            switch (goalType)
            {
                case GoalType.Offensive:
                    return unitData.OffensiveTargets;
                case GoalType.Defensive:
                    return unitData.DefensiveTargets;
                default:
                    return unitData.NeutralTargets;
            }
        }

        #endregion

        #region AGGRO

        public void AdjustAggro(int amount)
        {
            // Only gains raise the aggro event; losses and clamped changes still refresh the
            // stats.
            currentAggro = Mathf.Clamp(currentAggro + amount, 0, MAX_AGGRO);
            if (amount > 0)
            {
                CombatEvents.UnitGainedAggro(this, currentAggro);
            }
            OnStatChange();
        }

        public void TriggerHealAggro()
        {
            AdjustAggro(HEAL_AGGRO);
        }

        #endregion

        #region ASSIGN DICE

        public override void AssignActionDice(ActionDiceFace newActionDice)
        {
            // The die is stored first, so the OnAssign passives triggered at the end check
            // castability against the new die.
            assignedDice = newActionDice;

            // Apply effects, status, etc
            new ActionDiceEffects().ApplyEffects(this, newActionDice);

            OnStatChange();

            if (ShowAssignedDice)
            {
                ThoughtBubbleController.CreateThought(newActionDice, gameObject);
            }

            CombatEvents.UnitWasAssignedActionDice(this, newActionDice);
            TriggerPassiveAbilities(AbilityTriggerType.OnAssign);
        }

        protected override void ClearAssignedActionDice()
        {
            assignedDice = ActionDiceFace.None;
            OnStatChange();
        }

        public override IActionDiceData GetDiceData()
        {
            return unitData.GetDiceData();
        }

        #endregion

        #region ACTIVATIONS

        public void CompletedMoveAction(int squaresMoved)
        {
            // Only triggers status effects; the turn flags are set by the activation methods
            // below. BackpackMenu calls CompletedAbilityAction when a consumable is used.
            Status.TriggerMoveCompletedEffects(squaresMoved);
        }

        public void CompletedAbilityAction()
        {
            Status.TriggerActionCompletedffects();
        }

        public void CompletedMoveActivation()
        {
            movedThisTurn = true;
            UpdateActivationProgress();
        }

        public void CompletedActionActivation()
        {
            performedActionThisTurn = true;
            UpdateActivationProgress();
        }

        private void UpdateActivationProgress()
        {
            // While either the move or the action is left, the activation stays in progress; once
            // both are done, it completes.
            if (HasActionsLeft)
            {
                activationInProgress = true;
                OnStatChange();
            }
            else
            {
                ActivationComplete();
            }
        }

        public override void ActivationComplete()
        {
            // Marking the unit as activated makes UpdateActivationCircleState hide its activation
            // circle.
            hasActivatedThisRound = true;
            activationInProgress = false;
            UpdateActivationCircleState();
            OnStatChange();
            CombatEvents.UnitActivationHasEnded(this);
        }

        /// <summary>
        /// Things that need to be reset/cleared whenever the round ends or begins.
        /// </summary>
        public override void ResetTurnProperties()
        {
            hasActivatedThisRound = false;
            activationInProgress = false;
            movedThisTurn = false;
            performedActionThisTurn = false;
            // Spent block is cleared so the block from status effects is available again; current
            // armor and aggro are not restored here.
            spentBlock = 0;
            ClearAssignedActionDice();
            Status.RemoveOnRoundEndEffects();
            UpdateActivationCircleState();
            OnStatChange();        // Give feedback about actual unit stats when the completes a full round
        }

        #endregion

        #region RALLY AND SCATTER

        public void CallRally()
        {
            PlayAnimation(CharacterAnimationType.Taunt);
            CombatEvents.UnitCalledRally(this);
        }

        public void WasRallied()
        {
            PlayAnimation(CharacterAnimationType.Cheer);
        }

        /// <summary>
        /// A scattering unit has lost its group and flees towards the nearest leader; it shows the scatter effect
        /// until it is rallied.
        /// </summary>
        public void SetScatterState(bool scatter)
        {
            scattering = scatter;

            // The showingScatterEffect check makes repeated calls harmless: the Scatter status is
            // applied once on entering the state and removed once on leaving it.
            if (scatter && !showingScatterEffect)
            {
                scatterParticle = VFXController.GetScatterVFX();
                // The VFX may be missing; the state and status are still set without it.
                if (scatterParticle)
                {
                    scatterParticle.transform.parent = graphicsRoot;
                    scatterParticle.transform.localPosition = Vector3.zero;
                }
                showingScatterEffect = true;
                status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(this, StatusEffectID.Scatter));
            }
            else if (!scatter && showingScatterEffect)
            {
                if (scatterParticle)
                {
                    Destroy(scatterParticle);
                }
                scatterParticle = null;
                showingScatterEffect = false;
                status.RemoveStatusEffect(StatusEffectID.Scatter);
            }

            OnStatChange();
        }

        #endregion

        #region HERO DATA

        public GameHeroData PackageGameHeroData()
        {
            HeroData heroData = unitData as HeroData;
            // Null for any unit whose data is not hero data.
            return heroData != null ? heroData.GameHeroData : null;
        }

        /// <summary>
        /// Writes the hero's health back to its game hero data, so that it starts the next encounter with it.
        /// </summary>
        public void UpdateGameHeroData()
        {
            HeroData heroData = unitData as HeroData;
            if (heroData != null)
            {
                // Uses the capped CurrentHealth; when it is called from Death, this stores the
                // health the hero died with.
                heroData.GameHeroData.SetSpawnHealthAmount(CurrentHealth);
            }
        }

        #endregion

        #region DEATH AND REMOVING

        /// <summary>
        /// When the unit is supposed to die. Certain types of AI or Players wil automatically counter
        /// and resist death, so this method should only be used after checking other rules.
        /// </summary>
        public override void Death()
        {
            // dead is set before the OnDeath passives and the death event run.
            dead = true;
            TriggerPassiveAbilities(AbilityTriggerType.OnDeath);
            UpdateGameHeroData();
            animationController.SetAnimBool(CharacterAnimationType.IsDead, true);
            InvokeOnDeathEvent();

            // The unit leaves the unit controller's list at once, but the object lingers for the
            // three seconds of PullUndergroundAndDestroy.
            PrepareUnitForRemoval();

            // Unity: Set the layer to a safe layer where raycast traces can happen but the object won't be detected
            gameObject.layer = 3;
            StartCoroutine(PullUndergroundAndDestroy());
        }

        /// <summary>
        /// Removes the unit from the game. This is typically processed at the end of the round. This
        /// is only used to remove a destroyed or dead unit.
        /// </summary>
        public override void RemoveUnit()
        {
            // Unlike Death, this plays no animation and destroys the object straight away.
            InvokeOnRemovedEvent();
            PrepareUnitForRemoval();

            CombatEvents.CombatObjectWasRemovedFromGame(this);

            Destroy(gameObject);
        }

        /// <summary>
        /// Removes the unit from various lists it was added to.
        /// </summary>
        protected override void PrepareUnitForRemoval()
        {
            base.PrepareUnitForRemoval();
            UnitController.Instance.RemoveUnitFromList(this);
        }

        private IEnumerator PullUndergroundAndDestroy()
        {
            // Waits 1 second, sinks the unit 0.5 units over 2 seconds, then destroys it.
            yield return new WaitForSeconds(1f);
            Selvefen.Animation.Animate.Position(transform, transform.position - new Vector3(0, 0.5f, 0), 2f);
            yield return new WaitForSeconds(2f);
            Destroy(gameObject);
        }

        #endregion

        #region COMBAT ACTION

        public override CombatActionData GenerateAttackData(IAbilityComponent abilityComponent)
        {
            CombatActionData combatActionData = new CombatActionData();
            combatActionData.Name = abilityComponent.AbilityName;
            combatActionData.Source = this;
            // Never negative; for example, power 3 with a modifier of -5 gives 0.
            combatActionData.Power = Mathf.Max(0, abilityComponent.Power + Status.PowerModification);
            combatActionData.AbilityType = abilityComponent.Type;
            combatActionData.TriggersDefenses = abilityComponent.TriggersDefenses;
            combatActionData.ValidTargets = abilityComponent.ValidTargets;
            combatActionData.IgnoreArmor = abilityComponent.Has(SpecialProperties.IgnoreArmor);
            combatActionData.IgnoreBlock = abilityComponent.Has(SpecialProperties.IgnoreBlock);
            combatActionData.AppliedStatusEffects = abilityComponent.GetTargetStatusEffects(this);
            return combatActionData;
        }

        public override void ResolveCombatAbilityAction(ICombatObject source, CombatActionData combatActionData, AbilityAction abilityAction)
        {
            // An invalid target is left alone and is not focused.
            if (!ThisIsAValidTarget(source.Allegiance, combatActionData))
            {
                return;
            }

            Focus();

            // Actions that trigger defenses take the damage path; all others apply their statuses
            // and heal.
            if (combatActionData.TriggersDefenses)
            {
                ResolveAttack(combatActionData, abilityAction);
            }
            else
            {
                ResolveSupport(source, combatActionData);
            }
        }

        private void ResolveAttack(CombatActionData combatActionData, AbilityAction abilityAction)
        {
            // For example, power 7 against block 2 and armor 3: block takes 2, armor takes 3, and
            // health loses 2. With IgnoreBlock or IgnoreArmor set, that layer takes nothing.
            int remainingDamage = combatActionData.Power;

            // Block takes the damage first, then armor, then health
            int blockLost = combatActionData.IgnoreBlock ? 0 : Mathf.Min(BlockAmount, remainingDamage);
            spentBlock += blockLost;
            remainingDamage -= blockLost;

            int armorLost = combatActionData.IgnoreArmor ? 0 : Mathf.Min(CurrentArmor, remainingDamage);
            // Writing through CurrentArmor also brings the stored armor down to MaxArmor.
            currentArmor = CurrentArmor - armorLost;
            remainingDamage -= armorLost;

            Debug.Log(string.Format("\tCombat Log: {0} blocks {1} and its armor absorbs {2} (remaining damage {3})", Name, blockLost, armorLost, remainingDamage));

            for (int i = 0; i < combatActionData.AppliedStatusEffects.Count; i++)
            {
                // Statuses are applied before the health change, even when no damage gets through.
                status.ApplyStatusEffect(combatActionData.AppliedStatusEffects[i]);
            }

            Debug.Log(string.Format("\tCombat Log: {0} has suffered {1} damage.", Name, remainingDamage));
            // Called even with 0 damage, which still refreshes the stats; the animation is Hit if
            // health was lost and Block otherwise.
            AdjustCurrentHealth(-remainingDamage);
            PlayAnimation(remainingDamage > 0 ? CharacterAnimationType.Hit : CharacterAnimationType.Block);

            abilityAction.AddToDamageTotals(blockLost, armorLost, remainingDamage);

            CombatEvents.UnitWasDamaged(combatActionData.Source, remainingDamage, armorLost, blockLost, this);

            // dead is set by AdjustCurrentHealth above, so the kill event follows the damage
            // event.
            if (dead)
            {
                CombatEvents.CombatObjectWasKilled(combatActionData.Source, this);
            }
        }

        private void ResolveSupport(ICombatObject source, CombatActionData combatActionData)
        {
            for (int i = 0; i < combatActionData.AppliedStatusEffects.Count; i++)
            {
                status.ApplyStatusEffect(combatActionData.AppliedStatusEffects[i]);
            }

            // Statuses come first; a power of 0 heals nothing.
            if (combatActionData.Power > 0)
            {
                Heal(source, combatActionData.Power);
            }
        }

        private void Heal(ICombatObject source, int amount)
        {
            // Reports the real change after clamping; for example, at 8 of 10, a heal of 5 reports
            // 2.
            int healthBefore = CurrentHealth;
            AdjustCurrentHealth(amount);
            Debug.Log(string.Format("\tCombat Log: {0} has been healed for {1}.", Name, CurrentHealth - healthBefore));
            CombatEvents.UnitWasHealed(this, CurrentHealth - healthBefore, source);
        }

        public override void ResolveDirectCombatAction(ICombatObject source, DirectActionData directActionData)
        {
            Focus();

            // A positive adjustment lowers spentBlock below what was spent, raising BlockAmount;
            // for example, a modifier of 2 with 0 spent and an adjustment of 3 gives a block of 5.
            spentBlock -= directActionData.BlockAdjustment;

            if (directActionData.ArmorAdjustment != 0)
            {
                // DirectArmorChange keeps armor within 0..MaxArmor.
                DirectArmorChange(directActionData.ArmorAdjustment);
            }

            if (directActionData.HealthAdjustment < 0)
            {
                int damage = -directActionData.HealthAdjustment;
                // Direct damage skips block and armor, and the kill event below names no killer.
                AdjustCurrentHealth(-damage);

                // Send combat log event
                CombatEvents.UnitWasDamaged(this, directActionData.DirectSourceName, damage);

                if (dead)
                {
                    CombatEvents.CombatObjectWasKilled(null, this);
                }
            }
            else if (directActionData.HealthAdjustment > 0)
            {
                Heal(source, directActionData.HealthAdjustment);
            }

            List<IStatusEffect> appliedStatusEffects = directActionData.AppliedStatusEffects;
            for (int i = 0; i < appliedStatusEffects.Count; i++)
            {
                status.ApplyStatusEffect(appliedStatusEffects[i]);
            }
        }

        public override void DirectArmorChange(int amount)
        {
            currentArmor = Mathf.Clamp(CurrentArmor + amount, 0, MaxArmor);
            OnStatChange();
        }

        protected override void AdjustCurrentHealth(int delta)
        {
            // Clamped to 0..MaxHealth; at 0 the unit is marked dead and a death action is queued
            // with the combat controller.
            unitData.CurrentHealth = Mathf.Clamp(CurrentHealth + delta, 0, MaxHealth);

            // Check for death
            if (unitData.CurrentHealth <= 0)
            {
                Debug.Log(string.Format("{0} has died.", Name));
                dead = true;
                CombatController.AddDeathAction(this);
            }

            OnStatChange();
        }

        #endregion

        #region SELECTION

        public override void SetToActive()
        {
            // Repeat calls return early, so the events and the activation controller are told only
            // on a real change.
            if (active)
            {
                return;
            }

            active = true;
            UpdateUnitCircles();
            InvokeOnSetActive();

            if (ActivationController.Instance != null)
            {
                ActivationController.Instance.CombatObjectSetActive(this);
            }
        }

        public override void SetToInactive()
        {
            if (!active)
            {
                return;
            }

            active = false;
            UpdateUnitCircles();
            InvokeOnSetActive();

            if (ActivationController.Instance != null)
            {
                ActivationController.Instance.CombatObjectSetInactive(this);
            }
        }

        public override void Select()
        {
            if (selected)
            {
                return;
            }

            selected = true;
            UpdateUnitCircles();
            InvokeOnSelected();
        }

        public override void Unselect()
        {
            if (!selected)
            {
                return;
            }

            selected = false;
            UpdateUnitCircles();
            InvokeOnSelected();

            // SetMouseOver returns early for a unit that is not a valid target, so its mouse-over
            // state then stays as it was.
            SetMouseOver(false);
        }

        #endregion

        #region UNIT CIRCLE

        private void SetupUnitCircles()
        {
            // Setup the active and team colors for circles first
            activeColor = Color.white;
            // The active color is white at 0.7 alpha; the team color takes the allegiance color at
            // 0.25 alpha.
            activeColor.a = 0.7f;

            teamColor = SpecialColors.GetAllegianceColor(Allegiance);
            teamColor.a = 0.25f;

            // SetActivationCircleColor sets the alpha to 0.125, whatever alpha the color came
            // with.
            SetActivationCircleColor(teamColor);

            // Set the activation circle to the correct state once
            UpdateActivationCircleState();

            // Add each update as new stats changes
            OnStatsChanged += UpdateUnitCircles;
        }

        private void UpdateUnitCircles()
        {
            if (Selected)
            {
                // A selected unit shows the active color while active and the team color
                // otherwise; an unselected unit's circle is hidden.
                selectionCircle.ShowCircle(Active ? activeColor : teamColor, false);
            }
            else
            {
                selectionCircle.HideCircle();
            }
        }

        private void SetActivationCircleColor(Color color)
        {
            color.a = 0.125f;
            activationCircle.ShowCircle(color, true);
        }

        /// <summary>
        /// Sets the unit activation circle to the state based on whether or not it has already
        /// activated this round.
        /// </summary>
        public void UpdateActivationCircleState()
        {
            // Shown only for a living, unselected unit that has not activated this round.
            activationCircle.gameObject.SetActive(!hasActivatedThisRound && !selected && !dead);
        }

        public void HideActivationCircle()
        {
            activationCircle.gameObject.SetActive(false);
        }

        protected override void ClearAllUnitCircles()
        {
            selectionCircle.HideCircle();
            activationCircle.HideCircle();
        }

        #endregion

        #region GRAPHICS

        public void SetPosition(Vector3 position)
        {
            transform.position = position;
        }

        public void SetGraphicsPosition(Vector3 position)
        {
            SetGraphicsPosition(position, 0f);
        }

        /// <summary>
        /// Moves the graphics of the unit, but not the unit itself, to a world position (e.g. while it is dragged).
        /// </summary>
        public void SetGraphicsPosition(Vector3 position, float time)
        {
            // A positive time animates the move; otherwise any running animation is stopped first,
            // so it can't pull the graphics away from the snapped position.
            if (time > 0f)
            {
                Selvefen.Animation.Animate.Position(graphicsRoot, position, time);
            }
            else
            {
                Selvefen.Animation.Animate.StopAllAnimationsForObject(graphicsRoot.gameObject);
                graphicsRoot.position = position;
            }
        }

        public void ResetGraphicsPosition()
        {
            ResetGraphicsPosition(0f);
        }

        /// <summary>
        /// Brings the graphics back onto the unit.
        /// </summary>
        public void ResetGraphicsPosition(float time)
        {
            if (time > 0f)
            {
                // The graphics' local zero is the unit's own position.
                Selvefen.Animation.Animate.LocalPosition(graphicsRoot, Vector3.zero, time);
            }
            else
            {
                Selvefen.Animation.Animate.StopAllAnimationsForObject(graphicsRoot.gameObject);
                graphicsRoot.localPosition = Vector3.zero;
            }
        }

        public void SetUnitFacing(float angle)
        {
            graphicsRoot.rotation = Quaternion.Euler(0f, angle, 0f);
        }

        public void LookAt(GridPoint gridPoint)
        {
            GridZoneController.UpdateUnitFacing(this, GridPoint, gridPoint);
        }

        public void PickedUp(bool playSound)
        {
            animationController.SetAnimBool(CharacterAnimationType.PickedUp, true);

            // The pick-up sound needs both the flag and an AudioController instance; Dropped uses
            // the static sound call, which has no instance check here.
            if (playSound && AudioController.Instance != null)
            {
                AudioController.Instance.PickedUpUnit(Allegiance);
            }
        }

        public void Dropped(bool playSound)
        {
            animationController.SetAnimBool(CharacterAnimationType.PickedUp, false);

            if (playSound)
            {
                AudioController.PlaySoundEffect(SoundEffectID.UnitDropped, WorldPos);
            }
        }

        public void PlayAnimation(CharacterAnimationType animationType)
        {
            animationController.SetAnimTrigger(animationType);
        }

        public void PlayAbilityAnimation(IAbilityComponent abilityComponent)
        {
            PlayAnimation(abilityComponent.AnimationType);
        }

        #endregion
    }
}
