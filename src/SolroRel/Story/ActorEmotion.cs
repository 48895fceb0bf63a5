/*
 * Expressions a story actor can show, with Neutral as the default.
 */
namespace SolroRel.Story
{
    public enum ActorEmotion : int
    {
        Neutral = 0,
        Angry = 1,
        Happy = 2,
        Sad = 3,
        Surprized = 4
    }
}
