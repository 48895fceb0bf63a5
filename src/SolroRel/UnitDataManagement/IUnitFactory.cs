/*
 * Builds an IUnit from a UnitOrderingForm.
 */
namespace SolroRel.UnitDataManagement
{
    public interface IUnitFactory
    {
        IUnit GetUnit(UnitOrderingForm unitOrder);
    }
}
