/*
 * DisplayText attaches labels to TempStat and Assignment; Healing has none.
 */
using ReusableScripts.CustomAttributes;

namespace Loot.Consumables
{
    public enum ConsumableType
    {
        [DisplayText("Temp Stat")]
        TempStat = 0,
        [DisplayText("Add Ability")]
        Assignment = 1,
        Healing = 2
    }
}
