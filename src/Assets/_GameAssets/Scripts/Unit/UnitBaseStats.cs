using System.Collections.Generic;
using SolroRel;

namespace CharacterData.Ability
{
	/// <summary>
	/// The base stats of a unit before its items and the difficulty are counted: health, armor, movement,
	/// abilities and die faces, taken from a hero's crystal level or from an enemy's or spawner's data.
	/// </summary>
	public class UnitBaseStats
	{
		public List<AbilityData> Abilities { get; set; }
		public List<ActionDiceFace> DieFaces { get; set; }
		public int MaxArmor { get; set; }
		public int MaxHealth { get; set; }
		public int Movement { get; set; }
	}
}
