/*
 * Sound effect categories: a unit drop and two kinds of hit.
 */
namespace SolroRel.SFX
{
    public enum SFXType : int
    {
        None = 0,

        UnitDropped = 1,

        HitCrunch = 2,
        HitBlocked = 3
    }
}
