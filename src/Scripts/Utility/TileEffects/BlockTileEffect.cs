/*
 * Gives whoever occupies the square a Block status effect with this tile's power and a duration of
 * 1, once on spawn and again on every tick. The effect is sent through CombatController as a
 * direct action with no source. Base TileEffect.Tick runs OnTick before lowering life, so duration
 * 2 grants block three times: on spawn and on each of two ticks.
 */
using System.Collections.Generic;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;
using SolroRel.Abilities.StatusEffects;

namespace SolroRel.Abilities.TileEffects
{
    public class BlockTileEffect : TileEffect
    {
        protected int power = 1;

        public BlockTileEffect(int power, int duration, Sprite sprite) : base()
        {
            this.power = power;
            this.life = duration;
            tileEffectID = TileEffectID.Block;
            tileEffectType = TileEffectType.Supportive;
            hasTickEffect = true;
            this.sprite = sprite;
        }

        public override string Name
        {
            // The ID's enum name followed by power, e.g. Block3 for power 3.
            get { return string.Format("{0}{1}", tileEffectID, power); }
        }

        public override string Description
        {
            get { return "施加格挡" + power + "BUFF。"; }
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
            if (!CanTrigger())
            {
                return;
            }

            ICombatObject unit = squareScript.OccupyingObject;

            IStatusEffect block = StatusEffectFactory.CreateStatusEffect(null, StatusEffectID.Block, power, 1);

            CombatController.AddDirectAction(null, unit, new DirectActionData(new List<IStatusEffect> { block }));
        }

        protected override void OnDeath()
        {

        }
    }
}
