/*
 * Gives unit data a read-only identifier and display name.
 */
namespace Unit
{
    public interface IUnitData
    {
        string Identifier { get; }
        string Name { get; }
    }
}
