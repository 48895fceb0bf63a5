/*
 * Which way a story actor faces; Left is the default at 0.
 */
namespace SolroRel.Story
{
    public enum ActorFacing : int
    {
        Left = 0,
        Right = 1
    }
}
