
namespace SolroRel.Abilities.StatusEffects
{
    public enum StatusEffectID : int
    {
        None = 0,

        Heal = 1,     //Remove Wound
        Hasten = 2,     //Add Movement
        Toughen = 3,   //Add Armor
        Enpower = 4,   //Increase Damage
        Shell = 5,   //Prevent Counter
        Block = 6,   //Prevent Damage
        Truesight = 7,   //Remove Wall Armor
        Immune = 8, //Super Toughen

        Cure = 9, //Remove Poison
        Remedy = 10,    //Cure & Heal
        Dispel = 11,    //Super Cure
        Clear = 12,  //Super Remedy

        Aggro = 13,  //Super Taunt (Required for targeting)

        Fire = 14,    //Remove Armor
        Poison = 15,    //Remove Health
        Bleed = 16,  //Increase Damage Taken
        Wound = 17,  //Decrease Power

        Slow = 18,    //Decrease Movement
        Stop = 19,    //Prevent Movement

        Charm = 20,
        Sicken = 21,    //Decrease Movement and Power
        Weaken = 22,    //Decrease Armor

        Break = 23,  //Decrease Block
        Blind = 24,  //Turn Unattackable
        Scatter = 25,  //Randomly move at the start of the turn

        ActionDiceRed = 26,  //Grant Chosen Red Dice
        ActionDiceBlue = 27,  //Grant Chosen Blue Dice
        ActionDicePowerBonus = 28,    //Grant Power Bonus
        ActionDiceBlockBonus = 29,    //Grant Block Bonus
        ActionDiceMovementBonus = 30,   //Grant Movement Bonus
        ActionDiceSkull = 31    //Grant Skull
    }

    public enum StatusEffectType : int
    {
        Buff = 0,
        Debuff = 1,
        State = 2
    }
}
