using SolroRel.Abilities.PhysicalEffects;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Abilities.TileEffects;
using SolroRel.Abilities;
using SolroRel.GridSystem;
using SolroRel.PlayerSettingsData;
using SolroRel.SFX;
using SolroRel.Units;
using SolroRel.VFX;
using SolroRel.Zones;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SolroRel.FloatingTextSystem;

namespace SolroRel.Combat
{
    public class AbilityAction : CombatAction
    {
        public IAbilityComponent abilityComponent;

        protected ISquareScript   targetSquare;
        private   AbilityEffectsHandler _effectsHandler;
        private   int _totalBlockDamage;
        private   int _totalArmorDamage;
        private   int _totalHealthDamage;

        private List<AreaEffectPoint> _damageZone = new List<AreaEffectPoint>();

        /// ===========================================================================
        /// General constructor to utilize both targetSquare and an already existing and calculated
        /// damageZone
        /// ===========================================================================
        public AbilityAction(ICombatObject source, IAbilityComponent abilityComponent, ISquareScript targetSquare, 
            List<AreaEffectPoint> damageZone)
        {
            effectType         = abilityComponent.Type;
            this.source        = source;
            this.abilityComponent = abilityComponent;
            this.targetSquare  = targetSquare;
            targetSquares      = GetTargetSquares(source.Allegiance, abilityComponent, damageZone);
            allSquares         = GetAllSquares(damageZone);
            combatPhase        = abilityComponent.CombatPhase;
        }

        /// ===========================================================================
        /// General constructor for automated Ability Actions that should not have a pre-drawn
        /// Area of Effect display. This expects an Ability Component with Area of Effects already
        /// defined.
        /// ===========================================================================
        public AbilityAction(ICombatObject source, IAbilityComponent abilityComponent, ISquareScript targetSquare)
        {
            effectType            = abilityComponent.Type;
            this.source           = source;
            this.abilityComponent = abilityComponent;
            this.targetSquare     = targetSquare;
            combatPhase           = abilityComponent.CombatPhase;
        }

        public override CombatActionType ActionType
        {
            get { return CombatActionType.AbilityAction; }
        }

        public override float DefaultDelayTime
        {
            get { return CalculateDefaultDelay(); }
        }

        public ISquareScript TargetSquare
        {
            get { return targetSquare; }
        }

        /// ===========================================================================
        /// Since this ability action could be queued, we need to re-acquire the list of valid
        /// squares in case the board has been altered since.
        /// Also, the queued actions re-rotate the unit based on the target square in case the unit
        /// has moved (e.g chase actions)
        /// ===========================================================================
        private void UpdateAbilityActionTargets()
        {
            if (source is IUnitScript)
            {
                GridZoneController.UpdateUnitFacing(source as IUnitScript, source.GridPoint, targetSquare.GridPoint);
            }

            _damageZone = CalculateDamageZone();

            targetSquares = GetTargetSquares(source.Allegiance, abilityComponent, _damageZone);
            allSquares    = GetAllSquares(_damageZone);
        }

        /// ===========================================================================
        /// Gathers grid points of tiles that are part of the damage zone based on the Ability Component
        /// the player of enemy ond the source and target points
        /// ===========================================================================
        private List<AreaEffectPoint> CalculateDamageZone()
        {
            // First, make sure the target square is valid using the full area of effect as a filter
            var validTiles = GridZoneController.GetEntireEffectAreaGridPoints(source.CurrentSquare.GridPoint,
                abilityComponent, source.Allegiance);

            // Find square that serves as the center (in cases of single and self) or 
            // complete ray cast (in case of directional) targeting
            ISquareScript centerSquare = ChooseCenterSquareAbility(source.CurrentSquare, targetSquare,
                abilityComponent.AimingType);

            // Get the tiles that are part of the damage areas - depends on if we have directional or not
            List<AreaEffectPoint> damageZone = new List<AreaEffectPoint>();

            if (abilityComponent.AimingType == AimingType.Single)
            {
                if (validTiles.Contains(targetSquare.GridPoint))
                    damageZone = GridZoneController.GetDamageZoneGridPoints(centerSquare.GridPoint, abilityComponent);
            }
            else if (abilityComponent.AimingType == AimingType.Directional)
            {
                int rotationIndex = GridZoneController.GetClosestRotationIndexBetweenTwoPoints(
                    source.CurrentSquare.GridPoint, targetSquare.GridPoint);

                damageZone = GridZoneController.GetDamageZoneGridPoints(source.CurrentSquare.GridPoint,
                    abilityComponent, rotationIndex);
            }
            else if (abilityComponent.AimingType == AimingType.Self)
            {
                damageZone = GridZoneController.GetDamageZoneGridPoints(centerSquare.GridPoint, abilityComponent);
            }

            if (damageZone.Count == 0)
            {
                Debug.LogWarning(
                    $"Warning! Ability Action could not find squares to target for ability component - {abilityComponent.ComponentName}! Make sure the abiliy component has Area Effects assigned!");
            }

            return damageZone;
        }

        /// ===========================================================================
        /// Centermost square represents what this ability was targeted to. Generally target square,
        /// source square, or sometimes somewhere else (e.g. angled arrow shot). Make sure this square is valid.
        /// ===========================================================================
        private ISquareScript ChooseCenterSquareAbility(ISquareScript sourceSquare, ISquareScript targetSquare,
            AimingType targetingType)
        {
            switch (targetingType)
            {
                case AimingType.Single:
                    return targetSquare;

                case AimingType.Directional:
                    return targetSquare;

                case AimingType.Self:
                    return sourceSquare;
            }

            return sourceSquare;
        }

        /// ===========================================================================
        /// Ensures that came of the squares we target have a unit that is a valid
        /// opponent for this ability.
        /// ===========================================================================
        private ISquareScript[] GetTargetSquares(Allegiance sourceAllegiance, IAbilityComponent abilityComponent,
            List<AreaEffectPoint> damageZone)
        {
            // filter gather squares that have at least one valid target
            var squareList = new List<ISquareScript>();

            for (int i = 0; i < damageZone.Count; i++)
            {
                ISquareScript targetSquare = DungeonController.GetSquareScript(damageZone[i].GridPoint);

                if (targetSquare == null || targetSquare.Type != SquareType.Floor)
                    continue;

                if (targetSquare.IsOccupied && !ValidAllegianceTarget(sourceAllegiance,
                        targetSquare.OccupyingObject.Allegiance, abilityComponent)) continue;

                squareList.Add(targetSquare);
            }

            return squareList.ToArray();
        }

        /// ===========================================================================
        /// Is the source and target unit aligned with this ability's effects
        /// ===========================================================================
        private bool ValidAllegianceTarget(Allegiance sourceAllegiance, Allegiance targetAllegiance,
            IAbilityComponent abilityComponent)
        {
            if (sourceAllegiance == Allegiance.None)
                return true;

            if (targetAllegiance == sourceAllegiance)
                return abilityComponent.CanTarget(ValidTargets.Ally);

            return targetAllegiance != sourceAllegiance
                ? abilityComponent.CanTarget(ValidTargets.Opponent)
                : true;
        }

        /// ===========================================================================
        /// Treat all squares in the damage zone as valid squares. Used for tile effects and such
        /// which can be created even on squares without a unit on them
        /// ===========================================================================
        private ISquareScript[] GetAllSquares(List<AreaEffectPoint> damageZone)
        {
            var squareList = new List<ISquareScript>();

            for (int i = 0; i < damageZone.Count; i++)
            {
                var areaPoint = damageZone[i];

                ISquareScript targetSquare = DungeonController.GetSquareScript(areaPoint.GridPoint);

                if (targetSquare == null) continue;

                squareList.Add(targetSquare);
            }

            return squareList.ToArray();
        }

        public override void Preresolve()
        {
            // we need to do this here because these actions can be queued and the board could change in the
            // meantime. also, the unit may have chased
            UpdateAbilityActionTargets();

            CreateAbilityEffects();

            PlaySourceVFX();
        }

        /// ===========================================================================
        /// Creates a set of visual and audio effects for this ability based on its
        /// non-default effects data
        /// ===========================================================================
        private void CreateAbilityEffects()
        {
            if (abilityComponent == null || abilityComponent.AbilityEffectsData == null) return;

            _effectsHandler = VFXController.CreateAbilityEffectsHandler(abilityComponent.AbilityEffectsData, Source,
                TargetSquare, this);
        }

        /// ===========================================================================
        /// If applicable, play casting animation and any other source-targeting VFX
        /// ===========================================================================
        private void PlaySourceVFX()
        {
            if (abilityComponent == null) return;

            if (Source is IUnitScript)
            {
                var unit = Source as IUnitScript;

                // Play the spell casting animation
                unit.PlayAbilityAnimation(abilityComponent);

                if (CombatPhase != CombatPhase.Normal)
                {
                    // Add a text label if this is an Intercept or Response attack
                    string responsePhaseString = string.Empty;
                    if (CombatPhase == CombatPhase.Interrupt)
                    {
                        if (targetSquares.Length > 0)
                            responsePhaseString = "Interrupt!";
                        else
                            responsePhaseString = "Interrupt! (Out of Range)";

                        AudioController.PlaySoundEffect(SoundEffectID.InterceptAction, unit.WorldPos);
                    }
                    else if (CombatPhase == CombatPhase.Response)
                    {
                        if (targetSquares.Length > 0)
                            responsePhaseString = "Response!";
                        else
                            responsePhaseString = "Response! (Out of Range)";

                        AudioController.PlaySoundEffect(SoundEffectID.ResponseAction, unit.WorldPos);
                    }

                    if (responsePhaseString.Length > 0)
                        FloatingTextController.CreateGenericText(responsePhaseString, Source);
                }
            }
        }

        /// ===========================================================================
        /// If this tile is in our damage zone and has an amount, make sure to add that amount to any damage
        /// delt by this action
        /// ===========================================================================
        private int GetDamageModifier(GridPoint gridPoint)
        {
            if (_damageZone.Any(point => point.GridPoint == gridPoint))
                return _damageZone.First(point => point.GridPoint == gridPoint).value;

            return 0;
        }

        public override void Resolve()
        {
            ResolveStatusEffectsAppliedToSelf();

            // Update damage values for halved damage and doubled damage abilities
            ResolveTileEffectActions();

            // apply actual ability damage to each square in the damage radius
            ResolveAbilityDamage();

            // apply Physical Effects if any
            ResolvePhysicalEffectActions();

            // apply spawnable summoning effects
            ResolveSpawnEffectActions();

            TriggerLandVFX();
        }

        /// ===========================================================================
        /// Applies status effects directly to the wielder (source) of this action
        /// ===========================================================================
        private void ResolveStatusEffectsAppliedToSelf()
        {
            List<IStatusEffectAction> statusEffectActions = abilityComponent.ApplyToSelf;

            for (int i = 0; i < statusEffectActions.Count; i++)
            {
                source.Status.ApplyStatusEffect(statusEffectActions[i].GetStatusEffect(source));
            }
        }

        /// ===========================================================================
        /// Creates a tile effect for each tile designated by the ability component
        /// ===========================================================================
        private void ResolveTileEffectActions()
        {
            List<ITileEffectAction> tileEffectActions = abilityComponent.TileEffectActions;

            for (int i = 0; i < tileEffectActions.Count; i++)
            {
                for (int j = 0; j < allSquares.Length; j++)
                {
                    tileEffectActions[i].CreateTileEffect(source, allSquares[j]);
                }
            }
        }

        /// ===========================================================================
        /// Applies direct effects to all the squares designated by this ability
        /// ===========================================================================
        private void ResolveAbilityDamage()
        {
            for (int i = 0; i < targetSquares.Length; i++)
            {
                CombatActionData combatActionData = source.GenerateAttackData(abilityComponent);
                combatActionData.Power += GetDamageModifier(targetSquares[i].GridPoint);

                targetSquares[i].ResolveCombatAbility(source, combatActionData, this);
            }
        }

        /// ===========================================================================
        /// If this ability includes movement, apply that also
        /// ===========================================================================
        private void ResolvePhysicalEffectActions()
        {
            List<IPhysicalEffectAction> physicalEffectActions = abilityComponent.PhysicalEffectActions;

            for (int i = 0; i < physicalEffectActions.Count; i++)
            {
                physicalEffectActions[i].Resolve(this);
            }
        }

        private void ResolveSpawnEffectActions()
        {
            List<ISpawnEffectAction> spawnEffectActions = abilityComponent.SpawnEffectActions;

            for (int i = 0; i < spawnEffectActions.Count; i++)
            {
                spawnEffectActions[i].Resolve(source, allSquares);
            }
        }

        public void AddToDamageTotals(int totalBlockDamage, int totalArmorDamage, int totalHealthDamage)
        {
            _totalBlockDamage += totalBlockDamage;
            _totalArmorDamage += totalArmorDamage;
            _totalHealthDamage += totalHealthDamage;
        }

        private void TriggerLandVFX()
        {
            if (_effectsHandler)
            {
                _effectsHandler.PlayLandSoundEffects(_totalBlockDamage, _totalArmorDamage, _totalHealthDamage);
            }
        }

        private float CalculateDefaultDelay()
        {
            if (abilityComponent != null && abilityComponent.ParentAbility != null)
            {
                AbilityTriggerType trigger = abilityComponent.ParentAbility.TriggerType;
                float              speedFactor = 0.8f;

                //Quicker pace unless slow speed is ON
                if (PlayerSettings.GameSpeed != GameSpeed.Normal) speedFactor = 0.5f;

                //the time in which the next one will start
                switch (trigger)
                {
                    case AbilityTriggerType.OnCast: return speedFactor;
                    case AbilityTriggerType.OnHit: return speedFactor;
                    default:    return 0.1f;
                }
            }

            return 0.8f;
        }
    }
}
