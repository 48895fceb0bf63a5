/*
 * Action-dice status effect that holds a power amount. The amount serves as Power, is appended to
 * the ID to form Name, and chooses the dice face.
 */
namespace SolroRel.Abilities.StatusEffects
{
    public class PowerBonusDice : ActionDiceStatusEffect
    {
		public PowerBonusDice(int power)
		{
			this.powerMod = power;
		}

		public override StatusEffectID ID
		{
			get { return StatusEffectID.ActionDicePowerBonus; }
		}

		public override int Power
		{
			get { return this.powerMod; }
		}

		public override string Name
		{
			get { return string.Format("{0}{1}", ID, Power); }
		}

		public override string Description
		{
			get { return string.Format("动作骰子 - <color=yellow>攻击加成 {0}</color>", this.powerMod); }
		}

		public override ActionDiceFace DiceFace
		{
			get
			{ 
				// Amounts up to 1, including 0 or negative values, give the single face. Amounts
				// of 2 and above give the X2 face.
				return powerMod <= 1 ? ActionDiceFace.PowerBonus : ActionDiceFace.PowerBonusX2;
			}
		}
	}
}
