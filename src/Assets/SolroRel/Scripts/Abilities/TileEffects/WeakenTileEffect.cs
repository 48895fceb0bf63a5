/*
 * A tile effect that applies a Weaken status effect to whatever object occupies its square, once
 * when it spawns and again on each tick. The status effect is built with this effect's power and
 * queued on CombatController as a direct action with no source object.
 */
using System.Collections.Generic;
using UnityEngine;
using SolroRel;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.TileEffects
{
    public class WeakenTileEffect : TileEffect
    {
        protected int power = 1;

        public WeakenTileEffect(int power, int duration, Sprite sprite)
        {
            this.power = power;
            this.life = duration;
            this.tileEffectID = TileEffectID.Weaken;
            this.tileEffectType = TileEffectType.Offensive;
            this.hasTickEffect = true;
            this.sprite = sprite;
        }

        public override string Name
        {
            get
            {
                // The enum name followed by the power, so power 2 gives "Weaken2".
                return string.Format("{0}{1}", this.tileEffectID, this.power);
            }
        }

        public override string Description
        {
            get
            {
                return string.Format("施加虚弱{0}DEBUFF。", power);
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
            // The conditions are left to the base class; when they fail, nothing is created or
            // queued.
            if(!CanTrigger())
            {
                return;
            }

            ICombatObject occupyingObject = this.squareScript.OccupyingObject;
            // A new status effect is built on every trigger, so a tile that ticks three times
            // queues three separate Weaken applications at the same power.
            IStatusEffect statusEffect = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Weaken, this.power, 1,  StatusEffectID.None);

            // The status effect goes to CombatController in a one-item list instead of being
            // applied to the occupant directly.
            CombatController.AddDirectAction(null, occupyingObject, new DirectActionData(new List<IStatusEffect>() { statusEffect }));
        }

        protected override void OnDeath()
        {
        }
    }
}
