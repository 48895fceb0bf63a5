/*
 * Builds a tile effect object for a TileEffectID, passing power and duration through to the chosen
 * effect class and attaching a sprite fetched from IconManager. Each supported ID has its own
 * case, and the icon for each is fixed here, for example Wound uses the HeartMinus icon. An ID
 * with no case logs an error and yields null.
 */
using UnityEngine;
using SolroRel;
using SolroRel.Units;
using SolroRel.UI;

namespace SolroRel.Abilities.TileEffects
{
    public class TileEffectFactory
    {
        public TileEffectFactory()
        {
        }

        /// <summary>
        /// Static, so no instance is needed; power and duration default to 1. If no IconManager is
        /// alive, GetIcon returns null and the effect is built with a null sprite.
        /// </summary>
        public static ITileEffect CreateTileEffect(ICombatObject source, TileEffectID tileEffectID, int power = 1, int duration = 1)
        {
            switch(tileEffectID)
            {
                case TileEffectID.Fire:
                    return new FireTileEffect(power, duration, IconManager.GetIcon(IconID.Fire));

                case TileEffectID.Poison:
                    return new PoisonTileEffect(power, duration, IconManager.GetIcon(IconID.Poison));

                case TileEffectID.Wound:
                    return new WoundTileEffect(power, duration, IconManager.GetIcon(IconID.HeartMinus));
                
                case TileEffectID.Weaken:
                    return new WeakenTileEffect(power, duration, IconManager.GetIcon(IconID.StarMinus));
                
                case TileEffectID.Break:
                    return new BreakTileEffect(power, duration, IconManager.GetIcon(IconID.ArmorMinus));

                case TileEffectID.Charm:
                    return new CharmTileEffect(power, duration, IconManager.GetIcon(IconID.ShieldNullify));

                case TileEffectID.Slow:
                    return new SlowTileEffect(power, duration, IconManager.GetIcon(IconID.MovementMinus));

                case TileEffectID.Heal:
                    return new HealTileEffect(power, duration, IconManager.GetIcon(IconID.HeartPlus));

                case TileEffectID.Enpower:
                    return new EnpowerTileEffect(power, duration, IconManager.GetIcon(IconID.StarPlus));

                case TileEffectID.Shell:
                    return new ShellTileEffect(power, duration, IconManager.GetIcon(IconID.ArmorPlus));

                case TileEffectID.Block:
                    return new BlockTileEffect(power, duration, IconManager.GetIcon(IconID.Shield));
                
                case TileEffectID.Hasten:
                    return new HastenTileEffect(power, duration, IconManager.GetIcon(IconID.MovementPlus));

                // Remedy is built from the duration alone, so any power passed in has no effect on
                // it.
                case TileEffectID.Remedy:
                    return new RemedyTileEffect(duration, IconManager.GetIcon(IconID.Nullify));

            }

            // Reached for any ID without a case above, and then null is returned; callers must
            // check the result before using it.
            Debug.LogError(string.Format("TileEffectFactory.CreateTileEffect ERROR! Could not create Tile Effect for ID: {0}", tileEffectID));
            return null;
        }
    }
}
