/*
 * Whether a hero can go on an adventure: ready, wounded or unavailable.
 */
namespace SolroRel.Adventures
{
    public enum HeroAdventureStatus : int
    {
        Ready = 0,
        Wounded = 1,
        Unavailable = 2
    }
}
