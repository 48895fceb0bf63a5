using SolroRel.Abilities;

namespace SolroRel.Extensions
{
    public static class ValidTargetsExtensions
    {
        /// <summary>
        /// Whether the targets hold every target of the other.
        /// </summary>
        public static bool Has(this ValidTargets validTargets, ValidTargets target)
        {
            return (validTargets & target) == target;
        }

        /// <summary>
        /// Adds the other's targets to these.
        /// </summary>
        public static void Include(ref this ValidTargets validTargets, ValidTargets target)
        {
            validTargets |= target;
        }
    }
}
