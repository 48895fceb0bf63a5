namespace SolroRel.VFX
{
    /// <summary>
    /// The effects that the VFX controller plays on the board.
    /// </summary>
    public enum VFXType
    {
        SmokePuffGround,
        Soul
    }
}
