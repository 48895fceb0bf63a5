/*
 * A character's role: tank, assassin or support, with None at 0.
 */
namespace SolroRel.Units
{
    public enum CharacterRole : int
    {
        None = 0,

        Tank = 1,
        Assassin = 2,
        Support = 3
    }
}
