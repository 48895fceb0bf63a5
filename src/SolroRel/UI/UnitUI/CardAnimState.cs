/*
 * Unit card position: docked, full view or moving.
 */
namespace SolroRel.UI.UnitUI
{
    public enum CardAnimState : int
    {
        Docked = 0,
        FullView = 1,
        Moving = 2
    }
}
