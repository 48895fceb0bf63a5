/*
 * Builds a hero's combat data from a GameHeroData record. The constructor copies names and cards,
 * fixes the rank, allegiance and faction to the hero values, and then parses stats, abilities,
 * dice faces and AI settings in turn. Ability queries and the dice data are built from the parsed
 * arrays, and each call returns a fresh collection.
 */
using System.Collections.Generic;
using System.Linq;
using SolroRel.GridSystem;
using SolroRel.Abilities;
using SolroRel.DiceSystem;
using SolroRel.Adventures;

namespace SolroRel
{
	namespace Units
	{
		public class HeroData : UnitData
		{
			#region Fields
			protected HeroID heroID;
			protected string givenName = string.Empty;
			/// <summary>
			/// These defaults are overwritten by ParseHeroStats during construction.
			/// </summary>
			protected int healthTotal = 1;
			private int _spawnHealth = 1;
			protected int armorBase = 0;
			protected int movementAmount = 1;
			protected IAbility[] baseAbilities = new IAbility[] { };
			protected ActionDiceFace[] baseDiceFaces = new ActionDiceFace[] { };
			private GameHeroData _gameHeroData;
			private IAbility _standardAttack;
			#endregion
			#region Constructor
			public HeroData(GameHeroData gameHeroData)
				: base(gameHeroData.BaseHeroData)
			{
				_gameHeroData = gameHeroData;
				name = gameHeroData.Name;
				unitTitle = gameHeroData.HeroTitle;
				rank = UnitRank.Hero;
				allegiance = Allegiance.Heroes;
				faction = SolroRel.Units.Faction.Heroes;
				ParseHeroStats(gameHeroData);
				ParseHeroAbilities(gameHeroData);
				ParseHeroDiceFaces(gameHeroData);
				ParseAIData(gameHeroData.HeroAI);
				graphicsPrefab = gameHeroData.HeroPrefab;
				unitPortrait = gameHeroData.BaseHeroData.CharacterCardImage;
			}
			#endregion
			#region Properties
			public override string DefaultName
			{
				get { return _gameHeroData.DefaultName; }
			}
			public string GivenName
			{
				get { return givenName; }
			}
			public GameHeroData GameHeroData 
			{
				get { return _gameHeroData; }
			}
			public override int HealthTotal
			{
				get { return healthTotal; }
			}
			public int SpawnHealth
			{
				get { return _spawnHealth; }
			}
			public override int ArmorBase
			{
				get { return armorBase; }
			}
			public override int MovementAmount
			{
				get { return movementAmount; }
			}
			public override IAbility StandardAttack
			{
				get { return _standardAttack; }
			}
			#endregion
			#region Methods
			public override List<IAbility> GetAbilities(AbilityTriggerType triggerType)
			{
				return GetAbilitiesByTriggerType(triggerType);
			}
			public override List<IAbility> GetAllAbilities()
			{
				return GetAbilities();
			}

			void ParseHeroStats(GameHeroData gameHeroData)
			{
				healthTotal = gameHeroData.MaxHealth;
				armorBase = gameHeroData.MaxArmor;
				movementAmount = gameHeroData.Movement;
				_spawnHealth = gameHeroData.SpawnHealth;
			}
			void ParseHeroAbilities(GameHeroData gameHeroData)
			{
				baseAbilities = base.ParseAbilities(gameHeroData.Abilities);
				// The standard attack is the first ability that needs no die face and fires on
				// cast; it is null when no ability qualifies.
				_standardAttack = baseAbilities.FirstOrDefault((ability) => ability.CastingRequirement == ActionDiceFace.None && ability.TriggerType == AbilityTriggerType.OnCast);
			}
			void ParseHeroDiceFaces(GameHeroData gameHeroData)
			{
				baseDiceFaces = base.ParseDiceFaces(gameHeroData.DieFaces);
			}
			#region Get Abilities
			List<IAbility> GetAbilitiesByTriggerType(AbilityTriggerType triggerType)
			{
				List<IAbility> abilitiesToReturn = new List<IAbility>();
				abilitiesToReturn.AddRange(baseAbilities);
				// The loop walks backwards so that RemoveAt never shifts an entry that has not
				// been checked yet. For example, with trigger types A, B, A and a filter of A,
				// index 2 is kept, index 1 is removed and index 0 is kept.
				for (int i = abilitiesToReturn.Count - 1; i >= 0; i--)
				{
					if (abilitiesToReturn[i].TriggerType != triggerType)
					{
						abilitiesToReturn.RemoveAt(i);
					}
				}
				return abilitiesToReturn;
			}
			List<IAbility> GetAbilities()
			{
				List<IAbility> abilitiesToReturn = new List<IAbility>();
				// The copy lets callers change the returned list without touching baseAbilities.
				abilitiesToReturn.AddRange(baseAbilities);
				return abilitiesToReturn;
			}
			#endregion
			/// <summary>
			/// This is used to create a dice data for this combat encounter.
			/// </summary>
			/// <returns>The dice data.</returns>
			public override IActionDiceData GetDiceData() 
			{
				List<ActionDiceFace> diceFaceDataToUse = new List<ActionDiceFace>();
				diceFaceDataToUse.AddRange(baseDiceFaces);
				// The smallest die that holds the faces, as the guild hall shows it: its other side is blank
				if (diceFaceDataToUse.Count % 2 == 1)
				{
					// For example, 5 faces become 6, while 4 faces stay at 4 and an empty face
					// list stays empty.
					diceFaceDataToUse.Add(ActionDiceFace.None);
				}
				return new ActionDiceData(Allegiance, diceFaceDataToUse.ToArray());
			}
			#endregion
		}
	}
}
