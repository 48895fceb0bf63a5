/*
 * Action-dice status effect for the blue special face. It carries no amount, so Power is always 0,
 * Name is just the ID, and the face is fixed.
 */
namespace SolroRel.Abilities.StatusEffects
{
    public class BlueSpecialDice : ActionDiceStatusEffect
    {
		public BlueSpecialDice()
		{
		}

		public override StatusEffectID ID
		{
			get { return StatusEffectID.ActionDiceBlue; }
		}

		public override int Power
		{
			get { return 0; }
		}

		public override string Name
		{
			get { return string.Format("{0}", ID); }
		}

		public override string Description
		{
			get { return string.Format("动作骰子 - <color=cyan>蓝色特殊技</color>"); }
		}

		public override ActionDiceFace DiceFace
		{
			get
			{ 
				return ActionDiceFace.BlueSpecial;
			}
		}
	}
}
