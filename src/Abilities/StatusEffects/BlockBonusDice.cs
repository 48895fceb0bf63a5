/*
 * Action-dice status effect that holds a block amount. The amount serves as Power, is appended to
 * the ID to form Name, and chooses the dice face.
 */
namespace SolroRel.Abilities.StatusEffects
{
    public class BlockBonusDice : ActionDiceStatusEffect
    {
		public BlockBonusDice(int blockAmount)
		{
			this.blockMod = blockAmount;
		}

		public override StatusEffectID ID
		{
			get { return StatusEffectID.ActionDiceBlockBonus; }
		}

		public override int Power
		{
			get { return this.blockMod; }
		}

		public override string Name
		{
			get { return string.Format("{0}{1}", ID, Power); }
		}

		public override string Description
		{
			get { return string.Format("动作骰子 - <color=grey>格挡加成 {0}</color>", this.blockMod); }
		}

		public override ActionDiceFace DiceFace
		{
			get
			{ 
				// Amounts up to 1, including 0 or negative values, give the single face. Amounts
				// of 2 and above give the X2 face.
				return blockMod <= 1 ? ActionDiceFace.BlockBonus : ActionDiceFace.BlockBonusX2;
			}
		}
	}
}
