/*
 * A tile effect that hands a Wound status effect to the object on its square when it spawns and
 * again each time it ticks. The damage value sets the status effect's strength, and the effect is
 * queued through CombatController as a direct action with a null source.
 */
using System.Collections.Generic;
using UnityEngine;
using SolroRel;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.TileEffects
{
    public class WoundTileEffect : TileEffect
    {
        protected int damage = 1;

        public WoundTileEffect(int damage, int duration, Sprite sprite)
        {
            this.damage = damage;
            this.life = duration;
            this.tileEffectID = TileEffectID.Wound;
            this.tileEffectType = TileEffectType.Offensive;
            this.hasTickEffect = true;
            this.sprite = sprite;
        }

        public override string Name
        {
            get
            {
                // Enum name plus damage, so damage 3 gives "Wound3".
                return string.Format("{0}{1}", this.tileEffectID, this.damage);
            }
        }

        public override string Description
        {
            get
            {
                // Shows the damage value inside the localized description text.
                return string.Format("施加伤患{0}DEBUFF。", damage);
            }
        }

        protected override void OnSpawned()
        {
            Trigger();            
        }
        
        protected override void OnTick()
        {
            Trigger();
        }

        protected override void OnTrigger()
        {
            // The base class decides whether the effect may fire; if it may not, nothing is
            // created or queued.
            if(!CanTrigger())
            {
                return;
            }

            ICombatObject occupyingObject = this.squareScript.OccupyingObject;
            // A fresh Wound status is built each time the effect triggers, so each spawn or tick
            // produces its own application.
            IStatusEffect statusEffect = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Wound, this.damage, 1,  StatusEffectID.None);

            CombatController.AddDirectAction(null, occupyingObject, new DirectActionData(new List<IStatusEffect>() { statusEffect }));
        }

        protected override void OnDeath()
        {
        }
    }
}
