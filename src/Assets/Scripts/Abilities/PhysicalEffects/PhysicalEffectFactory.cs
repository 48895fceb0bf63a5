using UnityEngine;

namespace SolroRel.Abilities.PhysicalEffects
{
	/// <summary>
	/// This Factory handles the creation of the various classes of physical effect.
	/// Specific physical effects should be handled here when constructed.
	/// </summary>
	public static class PhysicalEffectFactory
	{
        //
        //	STATIC METHODS
        //	

		/// <summary>
		/// Given the physical effect ID, this method creates the correct physical effect type. 
		/// All physical effects depend on the ID and the Power, where applicable.
		/// </summary>
		/// <param name='physicalEffectID'>Physical effect I.</param>
		/// <param name='power'>Power to be applied to the effect, where applicable.</param>
		public static IPhysicalEffect CreatePhysicalEffect( PhysicalEffectID physicalEffectID, int power )
		{
			switch( physicalEffectID )
			{
                case PhysicalEffectID.Push: return new Push( power );
                case PhysicalEffectID.Pull: return new Pull( power );
                case PhysicalEffectID.Swap: return new Swap();
                case PhysicalEffectID.Leap: return new Leap();
                case PhysicalEffectID.Teleport: return new Teleport();

                default:
                    Debug.LogError( string.Format( 
                        "PhyscialEffectFactory.CreatePhysicalEffect ERROR! Could not create Physical Effect for ID: {0}", physicalEffectID ) );
                    break;
			}

			// Return null if the physical effect could not be created...
			return null;
		}
	}
}
