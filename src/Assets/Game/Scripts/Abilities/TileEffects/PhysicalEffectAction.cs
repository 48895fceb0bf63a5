/*
 * Holds a physical effect ID and a power value. On Resolve it asks PhysicalEffectFactory for a new
 * effect and applies that effect to the given combat action, so each resolve builds a separate
 * effect object.
 */
using UnityEngine;

using SolroRel.GridSystem;
using SolroRel.Units;

namespace SolroRel.Abilities.PhysicalEffects
{
    public class PhysicalEffectAction : IPhysicalEffectAction
    {
        protected PhysicalEffectID physicalEffectID;
        protected int power = 1;

        public PhysicalEffectAction( PhysicalEffectID physicalEffectID, int power )
        {
            this.physicalEffectID = physicalEffectID;
            this.power = power;
        }

        public string Name
        {
            // An ID of Push with power 2 gives the name "Push2".
            get { return string.Format( "{0}{1}", physicalEffectID, power ); }
        }

        /// <summary>
        /// Delegates to the PhysicalEffectFactory to create a physical effect
        /// that is applied to a target.
        /// </summary>
        /// <param name="combatAction"></param>
        public void Resolve( Combat.CombatAction combatAction )
        {
            IPhysicalEffect physicalEffect = PhysicalEffectFactory.CreatePhysicalEffect( physicalEffectID, power );
            // The factory logs an error and returns null for an ID it has no case for, so such an
            // action does nothing.
            if( physicalEffect != null )
                physicalEffect.Resolve( combatAction );
        }
    }    
}
