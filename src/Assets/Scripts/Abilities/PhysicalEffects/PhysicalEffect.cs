using SolroRel.GridSystem;
using SolroRel.Units;

namespace SolroRel.Abilities.PhysicalEffects
{
	/// <summary>
    /// Phsyical Effects like Push or Pull need to use this class.
	/// </summary>
	public abstract class PhysicalEffect : IPhysicalEffect
	{
        protected string name = "Physical Effect";

        protected PhysicalEffect() { }

        public string Name
        {
            get { return name; }
        }

        public abstract void Resolve( SolroRel.Combat.CombatAction combatAction );
	}
}
