namespace SolroRel.Abilities
{
    /// <summary>
    /// What the active unit is doing in its activation.
    /// </summary>
    public enum UnitActivationType
    {
        None,
        Move,
        Action
    }
}
