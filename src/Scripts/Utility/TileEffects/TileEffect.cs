using System;
using UnityEngine;
using SolroRel.Assets;
using SolroRel.Units;
using SolroRel.Abilities.StatusEffects;


namespace SolroRel.Abilities.TileEffects
{
    public abstract class TileEffect : ITileEffect
    {
        protected ISquareScript squareScript;

        protected TileEffectType tileEffectType;
        protected TileEffectID tileEffectID;
        protected StatusEffectID appliedStatusEffectID;

        protected bool hidden;
        protected int life;
        protected bool persistent;
        protected bool dead;
        protected bool hasTickEffect;

        protected Sprite sprite;
        protected GameObject graphicsObj;

        public abstract string Name { get; }

        public abstract string Description { get; }

        protected TileEffect()
        {

        }

        #region Properties
        public TileEffectType Type { get { return tileEffectType; } }
        public TileEffectID ID { get { return tileEffectID; } }
        public bool Hidden { get { return hidden; } }
        public bool Persistent { get { return persistent; } set { persistent = value; } }
        public bool Dead { get { return dead; } }
        public Sprite Sprite { get { return sprite; } }
        #endregion Properties

        #region ITileBonus Implementation
        public void Spawned(ISquareScript squareScript)
        {
            this.squareScript = squareScript;

            if (!hidden)
            {
                graphicsObj = RuntimeAssetLoader.GetTileEffectPrefab(tileEffectID);

                graphicsObj.transform.position = squareScript.WorldPos;
                graphicsObj.name = string.Format("Tile Effect - {0} at {1}", Name, squareScript.GridPoint.ToString());
            }

            OnSpawned();
        }

        protected abstract void OnSpawned();

        /// <summary>
        /// Represents the time passed. This either represents one second of time 
        /// passing if the bonus is a terrain feature or a round end in the combat
        /// controller's ActionResolution().
        /// </summary>
        public void Tick()
        {
            if (dead)
            {
                return;
            }

            OnTick();

            if (!persistent)
            {
                life--;

                if (life <= 0)
                {
                    HasExpired();
                }
            }
        }

        protected abstract void OnTick();

        private void HasExpired()
        {
            dead = true;

            TileEffectsController.RemoveTileEffect(this, squareScript);
        }

        /// <summary>
        /// This is how the TileEffect affects the unit who occupies the square.
        /// Can be called in OnTick() to act as a passive, or can serve as active skills
        /// that are triggered as a result of some other game event.
        /// </summary>
        public void Trigger()
        {
            if (dead)
            {
                return;
            }

            OnTrigger();
        }

        protected abstract void OnTrigger();

        public void Remove()
        {
            dead = true;

            if (graphicsObj != null)
            {
                UnityEngine.Object.Destroy(graphicsObj);
                graphicsObj = null;
            }

            OnDeath();
        }

        protected abstract void OnDeath();

        protected virtual bool CanTrigger()
        {
            if (squareScript == null || !squareScript.IsOccupied)
            {
                return false;
            }

            return true;
        }
        #endregion ITileBonus Implementation
    }
}
