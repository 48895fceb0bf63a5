/*
 * Individual sound effects, grouped into gameplay UI, gameplay actions and misc. The numbers don't
 * match SFXType: UnitDropped is 4 here but 1 there, and HitBlocked is 16 here but 3 there.
 */
namespace SolroRel.SFX
{
    public enum SoundEffectID : int
    {
        None = 0,

        //Gameplay - UI
        ClickUI = 1,
        ConfirmAction = 2,
        CancelAction = 3,

        UnitDropped = 4,
        HeroUnitSelected = 5,
        ConsulUnitSelected = 6,

        //Gameplay - Actions
        MeleeSwing = 7,
        MeleeWound = 8,
        MeleeHitArmor = 9,

        RangedSwing = 10,
        RangedWound = 11,
        RangedHitArmor = 12,

        MagicSwing = 13,
        MagicWound = 14,
        MagicHitArmor = 15,

        HitBlocked = 16,

        ResponseAction = 17,
        InterceptAction = 18,

        AssignedRedDice = 19,
        AssignedBlueDice = 20,

        AssignedPowerDice = 21,
        AssignedBlockDice = 22,
        AssignedMovementDice = 23,
        AssignedHealDice = 24,
        AssignedSkullDice = 25,
        AssignedDiceConsul = 26,

        //Misc
        DiceTrayExtend = 27,
        DiceTrayRetract = 28,
        DrinkPotion = 29
    }
}
