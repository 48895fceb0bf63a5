/*
 * Pairs an allegiance with the faces of one action die. The number of faces decides which die
 * shape DiceBuilder instantiates.
 */
namespace SolroRel.DiceSystem
{
	public class ActionDiceData : IActionDiceData
	{
		protected Allegiance allegiance;
		protected ActionDiceFace[] faces = new ActionDiceFace[0];

		public ActionDiceData(Allegiance allegiance, ActionDiceFace[] faces)
		{
			this.allegiance = allegiance;
			this.faces = faces;
		}

		public Allegiance Allegiance
		{
			get
			{
				return allegiance;				
			}
		}

		public ActionDiceFace[] Faces
		{
			get
			{
				return faces;
			}
		}

		public static ActionDiceData Default
		{
			get 
			{
				// Each call returns a new six-faced die with one of each basic face and no
				// allegiance, so DiceBuilder gives it the non-Heroes texture.
				return new ActionDiceData(Allegiance.None, new ActionDiceFace[] {ActionDiceFace.PowerBonus, ActionDiceFace.RedSpecial, ActionDiceFace.BlockBonus, 
					ActionDiceFace.BlueSpecial, ActionDiceFace.MovementBonus, ActionDiceFace.Skull });
			}
		}

	}
}
