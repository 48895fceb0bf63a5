/*
 * Gives summary data a read-only identifier and display name.
 */
namespace Unit
{
    public interface ISummaryData
    {
        string Identifier { get; }
        string Name { get; }
    }
}
