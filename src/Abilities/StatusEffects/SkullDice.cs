/*
 * Action-dice status effect that keeps its skull count in its own field. The count serves as
 * Power, is appended to the ID in Name, and chooses the dice face.
 */
namespace SolroRel.Abilities.StatusEffects
{
    public class SkullDice : ActionDiceStatusEffect
    {
		protected int skullAmount;
		public SkullDice(int skullAmount)
		{
			this.skullAmount = skullAmount;
		}

		public override StatusEffectID ID
		{
			get { return StatusEffectID.ActionDiceSkull; }
		}

		public override int Power
		{
			get { return this.skullAmount; }
		}

		public override string Name
		{
			get { return string.Format("{0}{1}", ID, Power); }
		}

		public override string Description
		{
			get { return string.Format("动作骰子 - <color=white>骷髅 x{0}</color>", this.skullAmount); }
		}

		public override ActionDiceFace DiceFace
		{
			get
			{ 
				// Counts up to 1 give the single skull face, and 2 or more give SkullX2.
				return skullAmount <= 1 ? ActionDiceFace.Skull : ActionDiceFace.SkullX2;
			}
		}
	}
}
