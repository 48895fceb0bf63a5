/*
 * Stores a tile effect ID, power and duration, and hands all three to TileEffectsController
 * whenever a tile effect should be placed on a square for a source object.
 */
using UnityEngine;

using SolroRel.GridSystem;
using SolroRel.Units;

namespace SolroRel.Abilities.TileEffects
{
    public class TileEffectAction : ITileEffectAction
    {
        protected TileEffectID tileEffectID;
        protected int power = 1;
        protected int duration = 1;

        public TileEffectAction( TileEffectID tileEffectID, int power, int duration )
        {
            this.tileEffectID = tileEffectID;
            this.power = power;
            this.duration = duration;
        }

        public string Name
        {
            // Duration is left out of the name, so two actions that differ only in duration share
            // one name.
            get { return string.Format( "{0}{1}", tileEffectID, power ); }
        }

        /// <summary>
        /// Delegates to the TileEffectsController to create a TileEffect.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="squareScript"></param>
        public void CreateTileEffect( ICombatObject source, ISquareScript squareScript )
        {
            // The final argument is always passed as false from this class.
            TileEffectsController.CreateTileEffect( source, squareScript, tileEffectID, power, duration, false );
        }
    }
}
