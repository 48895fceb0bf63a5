/*
 * Action-dice status effect for the red special face. It carries no amount, so Power is always 0,
 * Name is just the ID, and the face is fixed.
 */
namespace SolroRel.Abilities.StatusEffects
{
    public class RedSpecialDice : ActionDiceStatusEffect
    {
		public RedSpecialDice()
		{
		}

		public override StatusEffectID ID
		{
			get { return StatusEffectID.ActionDiceRed; }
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
			get { return string.Format("动作骰子 - <color=red>红色特殊技</color>"); }
		}

		public override ActionDiceFace DiceFace
		{
			get
			{ 
				return ActionDiceFace.RedSpecial;
			}
		}
	}
}
