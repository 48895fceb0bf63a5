/*
 * Identifies parties GroupA to GroupG as 1 to 7, with None at 0 and All at 8.
 */
namespace SolroRel.Adventures
{
    public enum PartyID : int
    {
        None = 0,

        GroupA = 1,
        GroupB = 2,
        GroupC = 3,
        GroupD = 4,
        GroupE = 5,
        GroupF = 6,
        GroupG = 7,

        All = 8
    }
}
