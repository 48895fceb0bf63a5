using SolroRel.Abilities;
using SolroRel.Units;

namespace SolroRel.Combat
{
    /// <summary>
    /// The general class for all actions that occur in a combat which eventually make their way
    /// to the combat system for ongoing combat or random battles.
    ///
    /// Combat actions include things like:
    /// Basic attack
    /// Abilities attack
    /// Direct attack (attacking elf with dot effect for example)
    /// Death
    /// </summary>
    public abstract class CombatAction
    {
        protected ICombatObject       source     = null;
        protected AbilityType         effectType = AbilityType.Offensive;
        protected CombatPhase         combatPhase = CombatPhase.Normal;
        protected float               delayBeforeResolve;
        protected float               delayAfterResolve;

        public ISquareScript[]    targetSquares = new ISquareScript[] { };
        public ISquareScript[]    allSquares    = new ISquareScript[] { };

        public abstract CombatActionType ActionType { get; }

        public abstract float DefaultDelayTime { get; }

        public CombatPhase CombatPhase => combatPhase;        
        
        public ICombatObject Source => source;

        public AbilityType EffectType => effectType;

        public float DelayBeforeResolve => delayBeforeResolve;   
        
        public float DelayAfterResolve => delayAfterResolve;

        public abstract void Preresolve();

        public abstract void Resolve();

        public void SetDelayBeforeResolve(float delay)
        {
            delayBeforeResolve = delay;
        }

        public void SetDelayAfterResolve(float delay)
        {
            delayAfterResolve = delay;
        }
    }
}
