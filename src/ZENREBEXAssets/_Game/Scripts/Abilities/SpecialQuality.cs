/*
 * Holds a special-quality name, set once in the constructor and exposed read-only through Name.
 */
namespace SolroRel.Abilities
{
    public class SpecialQuality : ISpecialQuality
    {
        protected string name = "Special Quality";

        public SpecialQuality(string name)
        {
            this.name = name;
        }

        public string Name => name;
    }
}
