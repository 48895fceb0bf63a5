/*
 * Stores an effect's source, host, life, flags and six stat modifiers for subclasses to fill in.
 * Apply records the host, and Tick, Remove and the host move and action calls each check the
 * muted, persistent or expired flags before running a protected virtual hook. When the life runs
 * out, Tick asks the host's status to drop the effect itself.
 */
using System.Collections.Generic;
using UnityEngine;
using SolroRel.Units;

namespace SolroRel.Abilities.StatusEffects
{
    /// <summary>
    /// The base of the status effects. An effect lasts its life in rounds unless it is persistent; each round tick
    /// runs its tick effect, counts its life down and removes it from its host when the life is spent: that is its
    /// expiry, and its removal hook runs only for an effect taken off before its time. While muted its
    /// modifications count for nothing.
    /// </summary>
    public abstract class StatusEffect : IStatusEffect
    {
        protected ICombatObject source;
        protected ICombatObject target;

        protected int life;
        protected bool persistent;
        protected bool removedOnRoundEnd;
        protected bool hidden;
        protected bool muted;
        protected bool hasTickEffect;
        protected bool expired;
        protected Sprite sprite;
        /// <summary>
        /// Starts empty, and the Immunities property hands out this same list, so changes made
        /// through it show here.
        /// </summary>
        protected List<StatusEffectID> immunities = new List<StatusEffectID>();

        protected int healthMod;
        protected int armorMod;
        protected int moveMod;
        protected int blockMod;
        protected int powerMod;
        protected int rangeMod;

        public StatusEffect(ICombatObject source)
        {
            this.source = source;
        }

        public abstract StatusEffectID ID { get; }
        public abstract StatusEffectType Type { get; }
        public abstract string Name { get; }
        public abstract int Power { get; }
        public abstract string Description { get; }

        public ICombatObject Source { get { return source; } }
        public bool Hidden { get { return hidden; } }
        public bool Muted { get { return muted; } }
        public int RemainingDuration { get { return life; } }
        public bool Persistent { get { return persistent; } }
        public bool RemovedOnRoundEnd { get { return removedOnRoundEnd; } }
        public List<StatusEffectID> Immunities { get { return immunities; } }
        public Sprite Sprite { get { return sprite; } }

        /// <summary>
        /// While muted each modifier reads 0, but the stored value is kept: armorMod 2 reads 0
        /// while muted and 2 again once unmuted.
        /// </summary>
        public int HealthModification { get { return muted ? 0 : healthMod; } }
        public int ArmorModification { get { return muted ? 0 : armorMod; } }
        public int MovementModification { get { return muted ? 0 : moveMod; } }
        public int BlockModification { get { return muted ? 0 : blockMod; } }
        public int PowerModification { get { return muted ? 0 : powerMod; } }
        public int RangeModification { get { return muted ? 0 : rangeMod; } }

        protected string durationText
        {
            // A persistent effect shows no count; any other shows its remaining rounds, such as 3.
            get { return persistent ? string.Empty : life.ToString(); }
        }

        public void SetAsRemoveOnRoundEnd()
        {
            removedOnRoundEnd = true;
        }

        public void Apply(ICombatObject target)
        {
            // The target is stored before OnApply runs, so the hook can use it.
            this.target = target;
            OnApply();
        }

        public void Tick()
        {
            // OnTick runs before the life drops, so it still fires on the effect's last round; a
            // muted effect skips OnTick but still ages.
            if (hasTickEffect && !muted)
            {
                OnTick();
            }

            if (persistent)
            {
                return;
            }

            // With a life of 2, the first Tick leaves 1 and the second leaves 0 and expires the
            // effect; a life of 0 or less expires on the first Tick.
            life--;

            if (life <= 0)
            {
                // The expired flag is set before the host removes the effect, so if that removal
                // calls Remove, OnRemove is skipped and OnExpire stays the only ending hook.
                expired = true;
                OnExpire();

                // Without a target, as when Apply was never called, OnExpire still runs but
                // nothing takes the effect off a host.
                if (target != null)
                {
                    target.Status.RemoveStatusEffect(this);
                }
            }
        }

        public void Remove()
        {
            if (!expired)
            {
                OnRemove();
            }
        }

        public void HostCompletedMove(int distance)
        {
            // A muted effect ignores its host's moves and actions.
            if (!muted)
            {
                OnHostMove(distance);
            }
        }

        public void HostCompletedAction()
        {
            if (!muted)
            {
                OnHostAction();
            }
        }

        protected virtual void OnApply() { }
        protected virtual void OnTick() { }
        protected virtual void OnExpire() { }
        protected virtual void OnRemove() { }
        protected virtual void OnHostMove(int distance) { }
        protected virtual void OnHostAction() { }
    }
}
