using System.Collections.Generic;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    /// <summary>
    /// The TileEffectController tracks all tile effects on the grid,
    /// and ticks them when the board updates.
    /// </summary>
    public class TileEffectsController : MonoBehaviour
    {
        static TileEffectsController _instance = null;

        protected List<ITileEffect> livingTileEffects = new List<ITileEffect>();

        void Awake()
        {
            _instance = this;
            useGUILayout = false;
        }

        /// <summary>
        /// Creates a tile effect at the square.
        /// </summary>
        /// <param name="source">The source of the tile effect (e.g. a unit or ability name).</param>
        /// <param name="squareScript">The square script on which the tile effect will be placed.</param>
        /// <param name="tileEffectID">The ID of the tile effect being created.</param>
        /// <param name="power">The intensity of the tile effect.</param>
        /// <param name="duration">The duration of the tile effect, in turns.</param>
        /// <param name="persistent">Whether or not the tile effect can be replaced by another tile effect.</param>
        public static void CreateTileEffect(ICombatObject source, ISquareScript squareScript, TileEffectID tileEffectID, int power, int duration, bool persistent)
        {
            ITileEffect tileEffect = TileEffectFactory.CreateTileEffect(source, tileEffectID, power, duration);

            if (tileEffect == null)
            {
                return;
            }

            tileEffect.Persistent = persistent;

            if (!ValidSpawnLocation(tileEffect, squareScript))
            {
                return;
            }

            _instance.livingTileEffects.Add(tileEffect);

            squareScript.SetTileEffect(tileEffect);
            tileEffect.Spawned(squareScript);
        }

        static bool ValidSpawnLocation(ITileEffect tileEffect, ISquareScript squareScript)
        {
            if (squareScript.CurrentTileEffect == null)
            {
                return true;
            }

            return CanOverwrite(tileEffect, squareScript);
        }

        static bool CanOverwrite(ITileEffect tileEffect, ISquareScript squareScript)
        {
            // always overwrite nonpersistent effects
            if (squareScript.CurrentTileEffect.Persistent)
            {
                return false;
            }

            RemoveTileEffect(squareScript.CurrentTileEffect, squareScript);
            return true;
        }

        /// <summary>
        /// Removes a tile effect from the board.
        /// </summary>
        /// <param name="tileEffect">The tile effect to remove.</param>
        /// <param name="squareScript">The square script on which the tile effect was placed.</param>
        public static void RemoveTileEffect(ITileEffect tileEffect, ISquareScript squareScript)
        {
            _instance.livingTileEffects.Remove(tileEffect);

            squareScript.ClearTileEffect();
            tileEffect.Remove();
        }

        /// <summary>
        /// Updates all tile effects and decays them.
        /// </summary>
        public static void UpdateTileEffects()
        {
            if (_instance == null)
            {
                return;
            }

            _instance.TickTileEffects();
        }

        void TickTileEffects()
        {
            Debug.Log(string.Format("TileEffectsController updating {0} tile effects!", livingTileEffects.Count));

            for (int i = livingTileEffects.Count - 1; i >= 0; i--)
            {
                livingTileEffects[i].Tick();
            }
        }

        void OnDestroy()
        {
            _instance = null;
        }
    }
}
