namespace SolroRel
{
    /// <summary>
    /// Face values for action dice
    /// None is for actions dice that haven't been rolled this round
    /// All other values correspond to the result of a dice roll
    /// </summary>
    public enum ActionDiceFace
    {

        // Represents the value of action dice that haven't been rolled in this round
        None = 0,
        Default = None,

        // Standard Faces
        Skull = 3,
        PowerBonus = 4,
        PowerBonusX2 = 5,
        BlockBonus = 6,
        BlockBonusX2 = 7,
        MovementBonus = 8,
        MovementBonusX2 = 9,
        Heal = 10,
        HealX2 = 11,
        SkullX2 = 12,

        // Special Faces
        RedSpecial = 1,
        BlueSpecial = 2,
        GreenSpecial = 13,
        WildSpecial = 14,

        MeleeBonus = 15,
        RangedBonus = 16,
        MagicBonus = 17,
    }
}
