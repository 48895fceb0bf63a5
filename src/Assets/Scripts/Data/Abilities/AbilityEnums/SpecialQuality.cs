/*
 * A special quality exposes only its display name.
 */
namespace SolroRel.Abilities
{
    public interface ISpecialQuality
    {
        string Name { get; }
    }
}
