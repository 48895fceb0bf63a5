using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.CombatEvent;
using SolroRel.DiceSystem;
using SolroRel.FloatingTextSystem;
using SolroRel.GameStates;
using SolroRel.Spawning;
using SolroRel.ThoughtBubbles;
using SolroRel.UI;
using SolroRel.UI.UnitUI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.Units
{
    public delegate void SpawnerReceivedDamage();
    public delegate void SpawnerGainedPower();

    /// <summary>
    /// Spawn Points (SP) are special types of units who can spawn more units after reaching certain
    /// thresholds that increase over time. SPs will have a Darkness Power value that is gained for 
    /// being activated. For every darkness skull that is rolled by an attacker, The SP will lose a 
    /// specified percentage of its total Power. Spawns are decided by Spawn Actions. These actions
    /// are randomly chosen from a pool that the player and SP share. Certain SPs have unique spawning
    /// actions that are unique to them from their Spawner Threshold Conditions. These are not part of
    /// the shared pool. The higher the threshold reached, the better the spawning options become.
    /// However, in order for an SP to reach an higher threshold, more Darkness Power is needed and
    /// thus more negative skulls must be rolled by its opponent.  
    /// </summary>
    public class SpawnPoint : CombatObject, ICombatObject, IDiceContributor, ISpawnPoint
    {
        #region EVENTS

        public event SpawnerReceivedDamage OnSpawnerReceivedDamage;
        public event SpawnerGainedPower OnSpawnerGainedPower;

        #endregion

        [Header("Main Components")]
        [SerializeField]
        protected UnitCircle selectionCircle;               // Circle underneath that indicates the unit within is the selected unit for the player
        [SerializeField]
        protected UnitCircle activationCircle;              // Circle underneath that indicates the unit within has been activated this round

        private int _darknessPower;                         // Gained every Round. Activates a threshold if it matches or exceeds the specific value.
        protected ISpawnPointData spawnPointData;           // SPs may have unique Name, Health, Rank, and Balance values all within its custom Data Object.
        public GameObject mouseoverSquare;
        [SerializeField]
        protected GameObject spawnEffectPrefab;

        protected Color activeColor = Color.white;          // White for Enemies, Blue for Player
        protected Color teamColor = Color.white;            // The team color for the unit: Enemy: RED | Ally: BLUE | Self: GREEN

        #region NAME, RANK, BALANCE, WORLDPOS

        public override string Name
        {
            get { return spawnPointData != null ? spawnPointData.Name : "Spawn Point"; }
        }

        public override string DefaultName
        {
            get { return Name; }
        }

        public override string UniqueID
        {
            get { return spawnPointData != null && spawnPointData.BaseUnitData != null ? spawnPointData.BaseUnitData.Identifier : string.Empty; }
        }

        public override UnitRank Rank
        {
            get { return spawnPointData.Rank; }
        }

        public Vector3 WorldPos
        {
            get { return transform.position; }
        }

        public Unit.IUnitData BaseUnitData
        {
            get { return spawnPointData.BaseUnitData; }
        }

        public int DarknessPower
        {
            get { return _darknessPower; }
        }

        public ISpawnPointData Data
        {
            get { return spawnPointData; }
        }

        private List<SpawnToken> _spawnPool
        {
            get { return new List<SpawnToken>(Data.SpawnPool); }    // Return a new list so we do not actual pass the original Spawn Pool list
        }

        #endregion

        #region COMBAT PROPERTY INTERFACE IMPLEMENTATION

        public int CurrentHealth
        {
            get { return spawnPointData.CurrentHealth; }
        }

        public int MaxHealth
        {
            get { return spawnPointData.HealthTotal; }
        }

        public float HealthPercent
        {
            get { return (float)spawnPointData.CurrentHealth / spawnPointData.HealthTotal; }
        }

        public int CurrentArmor
        {
            get { return 0; }   // Units do not have armor
        }

        public int MaxArmor
        {
            get { return 0; }   // Units do not have armor
        }

        public int BlockAmount
        {
            get { return 0; }   // Units do not have armor
        }

        public Sprite SpawnerPortrait
        {
            get { return Data != null ? Data.SpawnerPortrait : null; }
        }

        #endregion

        #region INITIALIZATION

        private void Awake()
        {
            useGUILayout = false;       // Prevent GUILayout hitches during runtime
        }

        public void Setup(ISpawnPointData spawnPointData, IPlayer player, GameObject unitGraphicsObj)
        {
            // Note: The start position/rotation of the SP is set during instantiation by current GridPoint method

            this.spawnPointData = spawnPointData;
            this.player = player;

            occupiesSquare = true;

            spawnPointData.CurrentHealth = spawnPointData.HealthTotal;
            name = spawnPointData.Name;
            _darknessPower = spawnPointData.StartingDarknessPower;
            status = new StatusEffectsHost(this);

            if (unitGraphicsObj)
            {
                unitGraphicsObj.transform.parent = graphicsRoot;
                unitGraphicsObj.transform.localPosition = Vector3.zero;
                unitGraphicsObj.transform.localEulerAngles = Vector3.zero;
            }

            UpdateShowDiceAssignmentFlag();         // The dice here are rolled as darkness only.

            SetupUnitCircles();
            ResetTurnProperties();
        }

        /// <summary>
        /// Used to set up the FloatingUnitUI and other items that relies on it.
        /// </summary>
        private void Start()
        {
            FloatingUIController.RequestSpawnPointUI(this);
            UICardController.RequestSpawnerCard(this);
        }

        #endregion

        /// <summary>
        /// Sets whether or not the mouser cursor is currently over the unit. This turns on the mouseover
        /// graphic and can have other effects in the future.
        /// </summary>
        /// <param name="mouseOver"></param>
        public override void SetMouseOver(bool mouseOver)
        {
            // Check for IsValidTarget flag, in this case only for an Activation Action
            if (!IsValidTarget)
            {
                return;
            }

            this.mouseOver = mouseOver;
            mouseoverSquare.SetActive(mouseOver);
            InvokeOnMouseOver();        // Called when the mouse is over the gameobject. Turns on the black circle on the floor.
        }

        /// <summary>
        /// Called by UnitCard when the mouse is hovering over it. This has two affects: 
        /// 1. Turns on highlight to board square and character model outline.
        /// 2. Lets the PlayerController know that we are over the character card and to not try to click on a square.
        /// </summary>        
        public void OnMouseOverCard(bool mouseOverCard)
        {
            mouseoverSquare.SetActive(mouseOverCard);
            SetMouseOver(mouseOverCard);
        }

        #region DARKNESS POWER

        protected void AdjustDarknessPower(int amount)
        {
            _darknessPower += amount;
            if (amount > 0)
            {
                Debug.Log(string.Format("{0} now has {1} Darkness Power!", Name, DarknessPower));
            }
            OnStatChange();
        }

        #endregion

        #region ASSIGN DICE

        /// <summary>
        /// Paired with an event triggered from a dice manager on the controlling player. This will add
        /// a skull marker above models with the matching IDamageDiceTarget interface.
        /// </summary>
        public void AssignSkulls(int numberOfSkulls)
        {
            // The SP earns darkness power per skull assigned.
            int powerEarned = Data.DarknessPowerRate * numberOfSkulls;
            AdjustDarknessPower(powerEarned);
            FloatingTextController.CreateGenericText(string.Format("+{0} Darkness Power", powerEarned), this);
        }

        // Note: The Spawner ONLY earns Dark Power from SKULLS. For other dice symbols, use ApplyEffect instead of ApplyEffectToSpawner!!
        public override void AssignActionDice(ActionDiceFace newActionDice)
        {
            assignedDice = newActionDice;

            // Apply effects, status, etc
            new ActionDiceEffects().ApplyEffects(this, newActionDice);

            OnStatChange();

            if (ShowAssignedDice)
            {
                ThoughtBubbleController.CreateThought(newActionDice, gameObject);
            }
        }

        protected override void ClearAssignedActionDice()
        {
            assignedDice = ActionDiceFace.None;
            OnStatChange();
        }

        #endregion

        public override IActionDiceData GetDiceData()
        {
            return spawnPointData.GetDiceData();
        }

        #region SPAWN POINT ACTIVATION AND ACTIONS

        /// <summary>
        /// Gain an amount of Darkness Power defined by the Data Object. This amount may be dependent on the 
        /// number of skulls assigned by combat dice, or on a certain game state. e.g. If it's tied to 
        /// assigned skulls, then no power is gained if no skull dice are rolled. If the effect is tied to 
        /// a game state, then the respective values may be gained somehow. Spawners may also gain power 
        /// unpredictably.
        /// </summary>
        private void GeneratePower()
        {
            Debug.Log(string.Format("<color=purple>{0} (Spawn Point) is Generating more Darkness Power!</color>", Name));
            AdjustDarknessPower(Data.DarknessPowerRate);
            FloatingTextController.CreateGenericText(string.Format("+{0} Darkness Power", Data.DarknessPowerRate), this);

            // Trigger Spawn Sounds event
            if (OnSpawnerGainedPower != null)
            {
                OnSpawnerGainedPower();
            }

            // A more specific wait time here, which should feel better and not be as long.
            CombatController.AddWaitAction(2.4f);
        }

        /// <summary>
        /// Called during Spawn Point Phase. It triggers all effects found within the Spawn Point Effects 
        /// list. Typically this would result in spawns being created.
        /// </summary>
        public void Activate()
        {
            activationInProgress = true;
            SetMouseOver(true);
            Focus();

            // Once activated the spawner will decide what to do. It may gain more Darkness Power instead,
            // in which case the game should proceed onto the next spawner or next phase.

            // Get the highest threshold that has been met
            SpawnerThreshold currentThreshold = GetCurrentThreshold();
            if (currentThreshold == null)
            {
                // It's possible not to have any thresholds met, in which case it will gain Darkness Power.
                GeneratePower();
            }
            else
            {
                // Randomly decide based on threshold chance and spawner behaviour to determine if it will
                // spawn or if it will just gain power.
                float actionChance = Random.Range(0f, 1f);
                bool willSpawn = actionChance <= currentThreshold.ChanceToSpawn || DarknessPower >= Data.MaxDarknessPowerThreshold;

                if (willSpawn)
                {
                    // Spawn!
                    PerformSpawnAction(currentThreshold);
                }
                else
                {
                    // Gain Power.
                    GeneratePower();
                }
            }
        }

        public override void ActivationComplete()
        {
            hasActivatedThisRound = true;
            activationInProgress = false;
            SetMouseOver(false);
        }

        /// <summary>
        /// Returns the highest threshold that the spawn point qualifies for, or null if no thresholds
        /// were reached.
        /// </summary>
        /// <returns></returns>
        private SpawnerThreshold GetCurrentThreshold()
        {
            List<SpawnerThreshold> reached = new List<SpawnerThreshold>(Data.SpawnerThresholds
                .Where(threshold => threshold.DarknessPowerThreshold <= DarknessPower));

            // Order by highest threshold at the top
            reached = reached.OrderByDescending(threshold => threshold.DarknessPowerThreshold).ToList();

            return reached.Count > 0 ? reached[0] : null;
        }

        private void PerformSpawnAction(SpawnerThreshold currentThreshold)
        {
            Debug.Log(string.Format("<color=purple>{0} (Spawn Point) is Performing a Spawner Action!</color>", Name));

            ISpawnerAction spawnerAction = ChooseSpawnAction(currentThreshold);
            if (spawnerAction == null)
            {
                return;
            }

            AdjustDarknessPower(-spawnerAction.DarknessCost);

            List<SpawnToken> spawnTokens = new List<SpawnToken>(spawnerAction.GetSpawnTokens(_spawnPool));
            CombatController.AddSpawnAction(this, spawnTokens, currentSquare.GridPoint, spawnEffectPrefab);
        }

        /// <summary>
        /// Looks at the SpawnerThreshold for possible SpawnerActions. We take the highest action
        /// that qualifies and pick one randomly from the list if there are multiple actions. These
        /// actions use ChanceToActivate to determine if the action should occur.
        /// </summary>
        /// <returns></returns>
        private ISpawnerAction ChooseSpawnAction(SpawnerThreshold spawnerThreshold)
        {
            if (spawnerThreshold == null)
            {
                return null;
            }

            List<ISpawnerAction> actions = new List<ISpawnerAction>(spawnerThreshold.SpawnerActions);

            // Get only those actions we can do with the Darkness Power we have
            actions = actions.Where(action => action.DarknessCost <= DarknessPower).ToList();

            if (actions.Count == 0)
            {
                return null;
            }

            // Take the highest value now
            int highestCost = actions.Max(action => action.DarknessCost);
            actions = actions.Where(action => action.DarknessCost >= highestCost).ToList();

            // We may still have multiple things to chose from and need to get one randomly.
            if (actions.Count > 0)
            {
                return actions[Random.Range(0, actions.Count)];
            }

            return null;
        }

        /// <summary>
        /// OnDeath Spawn Points may trigger spawn actions after getting killed.
        /// </summary>
        private void OnDeathSpawning()
        {
            List<SpawnToken> spawnTokens = new List<SpawnToken>();
            ISpawnerAction spawnerAction = null;

            // Choose 1 random SpawnerAction (if multiple exist to act as a chance)
            if (Data.OnDeathSpawnerActions.Length > 0)
            {
                spawnerAction = Data.OnDeathSpawnerActions[Random.Range(0, Data.OnDeathSpawnerActions.Length)];
            }

            // Use the SpawnerAction result to add SpawnTokens
            if (spawnerAction != null)
            {
                spawnTokens.AddRange(spawnerAction.GetSpawnTokens(Data.SpawnPool));
            }

            // If we have a Spawn Action, add it to the list
            if (spawnTokens.Count > 0)
            {
                CombatController.AddSpawnAction(this, spawnTokens, currentSquare.GridPoint, spawnEffectPrefab);
            }
        }

        #endregion

        public List<ISpawnerAction> GetSpawnerActions()
        {
            List<ISpawnerAction> actions = new List<ISpawnerAction>();

            for (int i = 0; i < Data.SpawnerThresholds.Length; i++)
            {
                actions.AddRange(Data.SpawnerThresholds[i].SpawnerActions);
            }

            return actions;
        }

        #region DEATH AND REMOVING

        /// <summary>
        /// When the unit is supposed to die. Certain types of AI or Players wil automatically counter
        /// and resist death, so this method should only be used after checking other rules.
        /// </summary>
        public override void Death()
        {
            dead = true;
            OnDeathSpawning();
            InvokeOnDeathEvent();

            PrepareUnitForRemoval();

            // Unity: Set the layer to a safe layer where raycast traces can happen but the object won't be detected
            gameObject.layer = 3;               // Note: Do not use the "Ignore Raycast" layer! Just a layer that's not part of the character selection.
            StartCoroutine(PullUndergroundAndDestroy());
        }

        /// <summary>
        /// Removes the unit from the game. This is typically processed at the end of the round. This
        /// is only used to remove a destroyed or dead unit.
        /// </summary>
        public override void RemoveUnit()
        {
            InvokeOnRemovedEvent();
            PrepareUnitForRemoval();

            CombatEvents.CombatObjectWasRemovedFromGame(this);

            Destroy(gameObject);
        }

        /// <summary>
        /// Removes the unit from various lists it was added to, e.g. PlayerController, GridController,
        /// and other lists.
        /// </summary>
        protected override void PrepareUnitForRemoval()
        {
            base.PrepareUnitForRemoval();
            SpawnPointController.Instance.RemoveSpawnPointFromList(this);
        }

        private IEnumerator PullUndergroundAndDestroy()
        {
            Selvefen.Animation.Animate.LocalPosition(transform, transform.position - new Vector3(0, 0.5f, 0), 2f);
            yield return new WaitForSeconds(2f);
            Destroy(gameObject);
        }

        #endregion

        #region COMBAT ACTION

        public override void ResolveCombatAbilityAction(ICombatObject source, CombatActionData combatActionData, AbilityAction abilityAction)
        {
            if (!ThisIsAValidTarget(source.Allegiance, combatActionData))
            {
                return;
            }

            Focus();

            // Lastly, determine what to do based on rules.
            if (combatActionData.TriggersDefenses)
            {
                ResolveAttack(combatActionData, abilityAction);
            }
            else
            {
                ResolveHeal(source, combatActionData);
            }
        }

        private void ResolveAttack(CombatActionData combatActionData, AbilityAction abilityAction)
        {
            int finalDamage = combatActionData.Power;
            int damageBlocked = 0;

            // Armor/damage mitigation
            if (spawnPointData.ArmorBase > 0)
            {
                int armor = spawnPointData.ArmorBase;
                if (combatActionData.IgnoreArmor)
                {
                    armor = 0;
                }

                int inboundDamage = finalDamage;
                finalDamage -= armor;
                if (finalDamage < 0)
                {
                    finalDamage = 0;
                }
                int damageAbsorbed = inboundDamage - finalDamage;
                damageBlocked = damageAbsorbed;
                Debug.Log(string.Format("\tCombat Log: {0}'s armor absorbes {1} (remaining damage {2})", name, damageAbsorbed, finalDamage));
            }

            // Let's apply status effects
            for (int i = 0; i < combatActionData.AppliedStatusEffects.Count; i++)
            {
                status.ApplyStatusEffect(combatActionData.AppliedStatusEffects[i]);
            }

            Debug.Log(string.Format("\tCombat Log: {0} has suffered {1} damage.", Name, finalDamage));
            AdjustCurrentHealth(-finalDamage);

            // Trigger Damage Sounds event
            if (OnSpawnerReceivedDamage != null)
            {
                OnSpawnerReceivedDamage();
            }

            // Send combat log event with numbers
            CombatEvents.UnitWasDamaged(combatActionData.Source, finalDamage, damageBlocked, 0, this);

            if (dead)
            {
                CombatEvents.CombatObjectWasKilled(combatActionData.Source, this);
            }
        }

        private void ResolveHeal(ICombatObject source, CombatActionData combatActionData)
        {
            int healAmount = combatActionData.Power;
            Debug.Log(string.Format("\tCombat Log: {0} attempts heal {1} for {2}", source.Name, Name, healAmount));
            AdjustCurrentHealth(healAmount);
            Debug.Log(string.Format("\tCombat Log: {0} has been healed for {1}.", Name, healAmount));
        }
        #endregion

        public override void ResolveDirectCombatAction(ICombatObject source, DirectActionData directActionData)
        {
            Focus();
            ResolveDirectAction(source, directActionData);
        }

        protected void ResolveDirectAction(ICombatObject source, DirectActionData directActionData)
        {
            if (directActionData.HealthAdjustment < 0)
            {
                int convertedHealthAdjustment = directActionData.HealthAdjustment * -1;
                AdjustCurrentHealth(-convertedHealthAdjustment);

                // Send combat log event
                CombatEvents.UnitWasDamaged(this, directActionData.DirectSourceName, convertedHealthAdjustment);

                if (dead)
                {
                    CombatEvents.CombatObjectWasKilled(null, this);
                }
            }

            if (directActionData.AppliedStatusEffects.Count > 0)
            {
                for (int i = 0; i < directActionData.AppliedStatusEffects.Count; i++)
                {
                    status.ApplyStatusEffect(directActionData.AppliedStatusEffects[i]);
                }
            }
        }

        protected override void AdjustCurrentHealth(int delta)
        {
            spawnPointData.CurrentHealth += delta;
            if (spawnPointData.CurrentHealth > MaxHealth)
            {
                spawnPointData.CurrentHealth = MaxHealth;
            }

            // Check for death
            if (spawnPointData.CurrentHealth <= 0)
            {
                Debug.Log(string.Format("{0} has died.", Name));
                dead = true;
                CombatController.AddDeathAction(this);
            }

            OnStatChange();
        }

        #region ACTIVATIONS

        private void ResetActivation()
        {
            hasActivatedThisRound = false;
            activationInProgress = false;
        }

        #endregion

        #region SELECTION

        public override void SetToActive()
        {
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

            SetMouseOver(false);
        }

        #endregion

        #region UNIT CIRCLE

        private void SetupUnitCircles()
        {
            // Setup the active and team colors for circles first
            activeColor = Color.white;
            activeColor.a = 0.7f;

            teamColor = SpecialColors.GetAllegianceColor(Allegiance);
            teamColor.a = 0.25f;

            SetActivationCircleColor(teamColor);

            // Set the activation circle to the correct state once
            UpdateActivationCircleState();

            // Add each update as new stats changes
            OnStatsChanged += UpdateUnitCircles;
        }

        private void UpdateUnitCircles()
        {
            UpdateSelectionCircle();
        }

        private void UpdateSelectionCircle()
        {
            if (Selected)
            {
                // We could be active or not for this, but it doesn't matter
                selectionCircle.ShowCircle(teamColor);
            }
            else
            {
                selectionCircle.HideCircle();
            }
        }

        private void SetActivationCircleColor(Color color)
        {
            color.a = 0.125f * 1;
            activationCircle.ShowCircle(color, true);
        }

        /// <summary>
        /// Sets the unit activation circle to the state based on whether or not it has already
        /// activated this round.
        /// </summary>
        public void UpdateActivationCircleState()
        {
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

        /// <summary>
        /// Things that need to be reset/cleared whenever the round ends or begins.
        /// </summary>
        public override void ResetTurnProperties()
        {
            ResetActivation();
            ClearAssignedActionDice();
            Status.RemoveOnRoundEndEffects();
            OnStatChange();        // Give feedback about actual unit stats when the completes a full round
        }

        #region EVENTS

        protected override void ClearEvents()
        {
            base.ClearEvents();

            OnSpawnerReceivedDamage = null;
            OnSpawnerGainedPower = null;
        }

        #endregion

        #region INTERFACE

        Transform ISpawnPoint.transform
        {
            get { return transform; }
        }

        bool ISpawnPoint.Selected
        {
            get { return Selected; }
        }

        event Selected ISpawnPoint.OnSelected
        {
            add
            {
                OnSelected += value;
            }
            remove
            {
                OnSelected -= value;
            }
        }

        event StatsChanged ISpawnPoint.OnStatsChanged
        {
            add
            {
                OnStatsChanged += value;
            }
            remove
            {
                OnStatsChanged -= value;
            }
        }

        event UnitHasDied ISpawnPoint.OnUnitDied
        {
            add
            {
                OnUnitDied += value;
            }
            remove
            {
                OnUnitDied -= value;
            }
        }

        event UnitWasRemoved ISpawnPoint.OnUnitWasRemoved
        {
            add
            {
                OnUnitWasRemoved += value;
            }
            remove
            {
                OnUnitWasRemoved -= value;
            }
        }

        event MouseOver ISpawnPoint.OnMouseOver
        {
            add
            {
                OnMouseOver += value;
            }
            remove
            {
                OnMouseOver -= value;
            }
        }

        event Focused ISpawnPoint.WasFocused
        {
            add
            {
                WasFocused += value;
            }
            remove
            {
                WasFocused -= value;
            }
        }

        #endregion
    }
}
