/*
 * Guild hall states; Start is the only member.
 */
namespace Meta
{
    public enum GuildHallState
    {
        Start,
    }
}
