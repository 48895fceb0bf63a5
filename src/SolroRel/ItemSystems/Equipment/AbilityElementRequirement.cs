namespace SolroRel.ItemSystems.Equipment
{
    /// <summary>
    /// The casting requirement of an ability that needs no special die face.
    /// </summary>
    public static class AbilityElementRequirement
    {
        public const ActionDiceFace None = ActionDiceFace.None;
    }
}
