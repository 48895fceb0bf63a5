using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using SolroRel.Abilities;
using SolroRel.DiceSystem;

namespace SolroRel.Units
{
	public class MonsterData : UnitData
	{
		protected int unitLevel = 0;

		/*	CharacterData interface	*/
		/// <summary>
		/// The dice faces given to the Hero.
		/// Container for all the available dice faces.
		/// </summary>
		protected ActionDiceFace[] diceFaces = new ActionDiceFace[0];
	
		/// <summary>
		/// A list of all possible abilities this character can learn.
		/// </summary>
		protected IAbility[] abilities = new IAbility[0];
		protected int healthTotal = 1;
		protected int movementAmount = 4;
		protected int armorBase;

		private IAbility _standardAttack;
		/*	/CharacterData interface	*/

		// Constructor
		// Just Load Them In.
		public MonsterData(CharacterData.Enemy.IEnemyUnitData loadedEnemyData)
		:base(loadedEnemyData)
		{
			/*	Setup Name	*/
			name = loadedEnemyData.Name;
			unitTitle = string.Format("Lvl. {0} - {1}", loadedEnemyData.Level, loadedEnemyData.Rank);
			rank = loadedEnemyData.Rank;

			/*	Setup Allegiance	*/
			allegiance = Allegiance.Consul;
			faction = loadedEnemyData.Faction;
			unitLevel = loadedEnemyData.Level;

			/*	Setup Stats	*/
			ParseMonsterStats(loadedEnemyData);

			/*	Dice Faces	*/
			diceFaces = ParseDiceFaces(loadedEnemyData.DieFaces);

			/*	Abilities	*/
			abilities = ParseAbilities(loadedEnemyData.Abilities);
			
			// Use LINQ Function to obtain the Attack that has no Casting Requirement and is triggered on cast. Return Cached Value.
			_standardAttack = abilities.FirstOrDefault(ability => ability.CastingRequirement == ActionDiceFace.None && ability.TriggerType == AbilityTriggerType.OnCast);
			
			/*	Setup AI Data	*/
			ParseAIData(loadedEnemyData.ArtificialIntelligence);
			
			/*	Prefab	*/
			graphicsPrefab = loadedEnemyData.Prefab;

			/*	UI	*/
			unitPortrait = loadedEnemyData.CharacterCardImage;
		
		}

		public override string DefaultName {
			get { return name; }
		}

		public int UnitLevel {get{return unitLevel;}}

		public override int HealthTotal{
			get{ return healthTotal; }
		}
		
		public override int ArmorBase { 
			get { return armorBase; }
		}

		public override int MovementAmount {
			get { return movementAmount; }
		}

		/// <summary>
		/// That trademark standard attack.
		/// </summary>
		/// <value>The standard attack.</value>
		public override IAbility StandardAttack {
			get { return _standardAttack; }
		}

		/// <summary>
		/// Gets the Unlocked Abilities --> XP Data. Placeholder function for now.
		/// </summary>
		/// <returns>The unlocked abilities.</returns>
		public override List<IAbility> GetAbilities(AbilityTriggerType triggerType){
			return GetAbilitiesByTriggerType(triggerType);
		}

		/// <summary>
		/// Just Hand the Full List.
		/// </summary>
		/// <returns>The all abilities.</returns>
		public override List<IAbility> GetAllAbilities(){
			return new List<IAbility>(abilities);
		}
		
		private void ParseMonsterStats(CharacterData.Enemy.IEnemyUnitData loadedEnemyData){
			healthTotal = loadedEnemyData.Health;
			movementAmount = loadedEnemyData.Movement;
			armorBase = loadedEnemyData.Armor;
		}
		
		private List<IAbility> GetAbilitiesByTriggerType(AbilityTriggerType triggerType){
			
			// Copy.
			List<IAbility> filteredAbilities = new List<IAbility>();
			filteredAbilities.AddRange(abilities);
			
			// Iterate Backwards
			for(int i = filteredAbilities.Count-1; i >= 0; i--){
				// Remove if the Trigger Type is incorrect.
				if(filteredAbilities[i] != null && filteredAbilities[i].TriggerType != triggerType){
					filteredAbilities.RemoveAt(i);
				}
			}
			
			return filteredAbilities;
		}
		
		public override IActionDiceData GetDiceData ()
		{			
			return new ActionDiceData(Allegiance, diceFaces);
		}
	}
}
