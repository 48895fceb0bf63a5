/*
 * Kinds of turn order token: hero, consul, pack or spawn point.
 */
namespace SolroRel.TurnOrderSystem
{
    public enum TurnOrderTokenType : int
    {
        None = 0,

        HeroToken = 1,
        ConsulToken = 2,
        PackToken = 3,
        SpawnPointToken = 4
    }
}
