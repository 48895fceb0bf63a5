using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    public class StatusEffectAction : IStatusEffectAction
    {
        protected StatusEffectID statusEffectID;
        protected int power = 1;
        protected int duration = 1;

        public StatusEffectAction( StatusEffectID statusEffectID, int power, int duration )
        {
            this.statusEffectID = statusEffectID;
            this.power = power;
            this.duration = duration;
        }

        /// <summary>
        /// Delegates to the StatusEffectFactory to create the status effect that the source applies.
        /// </summary>
        public IStatusEffect GetStatusEffect( ICombatObject source )
        {
            return StatusEffectFactory.CreateStatusEffect( source, statusEffectID, power, duration );
        }
    }
}
