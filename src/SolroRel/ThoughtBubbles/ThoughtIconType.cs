/*
 * Emote icons a thought bubble can show, numbered from 0, so EmoteCry is the default.
 */
namespace SolroRel.ThoughtBubbles
{
    public enum ThoughtIconType : int
    {
        EmoteCry = 0,
        EmoteDevil = 1,
        EmoteDown = 2,
        EmoteEvil = 3,
        EmoteExclaim = 4,
        EmoteFrown = 5,
        EmoteLaugh = 6,
        EmoteQuestion = 7,
        EmoteShut = 8,
        EmoteSmile = 9,
        EmoteIdea = 10,
        EmoteTongue = 11,
        EmoteWink = 12,
        EmoteWoah = 13
    }
}
