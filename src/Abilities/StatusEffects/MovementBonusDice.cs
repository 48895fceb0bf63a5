/*
 * Action-dice status effect that holds a movement amount. The amount serves as Power, is appended
 * to the ID to form Name, and chooses the dice face.
 */
namespace SolroRel.Abilities.StatusEffects
{
    public class MovementBonusDice : ActionDiceStatusEffect
    {
		public MovementBonusDice(int movementRange)
		{
			this.moveMod = movementRange;
		}

		public override StatusEffectID ID
		{
			get { return StatusEffectID.ActionDiceMovementBonus; }
		}

		public override int Power
		{
			get { return this.moveMod; }
		}

		public override string Name
		{
			get { return string.Format("{0}{1}", ID, Power); }
		}

		public override string Description
		{
			get { return string.Format("动作骰子 - <color=white>移动加成 {0}</color>", this.moveMod); }
		}

		public override ActionDiceFace DiceFace
		{
			get
			{ 
				// Amounts up to 1, including 0 or negative values, give the single face. Amounts
				// of 2 and above give the X2 face.
				return moveMod <= 1 ? ActionDiceFace.MovementBonus : ActionDiceFace.MovementBonusX2;
			}
		}
	}
}
