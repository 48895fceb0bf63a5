/*
 * Holds the shared combat data for heroes and monsters and implements the dice, AI-trait and
 * unit-data interfaces. The static factories choose HeroData or MonsterData and log an error on
 * null input. Subclass constructors call the protected parse helpers to turn loaded records into
 * arrays and lists. The list properties return copies, so callers cannot change the stored AI
 * targets or actions.
 */
using System.Collections.Generic;
using System.Linq;
using SolroRel.Abilities;
using SolroRel.DiceSystem;
using SolroRel.AI;
using SolroRel.GridSystem;
using SolroRel.Adventures;
using UnityEngine;

namespace SolroRel
{
	namespace Units
	{
		public abstract class UnitData : CombatObjectData, IDiceContributor, IAITraits, Unit.IUnitData
		{
			#region Fields
			protected string unitTitle = "Unit Title";
			/// <summary>
			/// This setter does no clamping, so callers keep health within whatever range they
			/// need.
			/// </summary>
			protected int currentHealth = 1;
			protected List<CharacterData.AITarget> offensiveTargets = new List<CharacterData.AITarget>();
			protected List<CharacterData.AITarget> defensiveTargets = new List<CharacterData.AITarget>();
			protected List<CharacterData.AITarget> neutralTargets = new List<CharacterData.AITarget>();
			protected List<IAgentAction> moveActions = new List<IAgentAction>();
			protected List<IAgentAction> aimedActions = new List<IAgentAction>();
			protected Unit.IUnitData baseUnitData;
			protected float offensiveThreshold = 0;
			protected float defensiveThreshold = 0;
			protected Sprite unitPortrait;
			#endregion
			#region Abstract Properties
			public abstract string DefaultName { get; }
			public abstract int MovementAmount { get; }
			public abstract IAbility StandardAttack { get; }
			#endregion
			#region Properties
			public string UnitTitle
			{
				get { return unitTitle; }
			}
			public Unit.IUnitData BaseUnitData
			{
				get { return baseUnitData; }
			}
			public string Identifier
			{
				// With no base unit data, the identifier is an empty string rather than null.
				get { return baseUnitData != null ? baseUnitData.Identifier : string.Empty; }
			}
			public int CurrentHealth
			{
				get { return currentHealth; }
				set { currentHealth = value; }
			}
			public float OffensiveThreshold
			{
				get { return offensiveThreshold; }
			}
			public float DefensiveThreshold
			{
				get { return defensiveThreshold; }
			}
			public List<CharacterData.AITarget> OffensiveTargets
			{
				// Each read builds a new list, so changes made by a caller never reach the stored
				// targets.
				get { return new List<CharacterData.AITarget>(offensiveTargets); }
			}
			public List<CharacterData.AITarget> DefensiveTargets
			{
				get { return new List<CharacterData.AITarget>(defensiveTargets); }
			}
			public List<CharacterData.AITarget> NeutralTargets
			{
				get { return new List<CharacterData.AITarget>(neutralTargets); }
			}
			public List<IAgentAction> MoveActions
			{
				get { return new List<IAgentAction>(moveActions); }
			}
			public List<IAgentAction> AimedActions
			{
				get { return new List<IAgentAction>(aimedActions); }
			}
			public Sprite UnitPortrait
			{
				get { return unitPortrait; }
			}
			#endregion
			#region Constructor
			public UnitData(Unit.IUnitData baseUnitData)
			{
				this.baseUnitData = baseUnitData;
			}
			#endregion
			#region Abstract Methods
			public abstract List<IAbility> GetAbilities(AbilityTriggerType triggerType);
			public abstract List<IAbility> GetAllAbilities();
			public abstract IActionDiceData GetDiceData();
			#endregion
			#region Public Static Methods
			public static UnitData GetHeroData(GameHeroData loadedHeroData)
			{
				// Rejects null input with a logged error and a null result rather than throwing
				// inside the HeroData constructor.
				if (loadedHeroData == null)
				{
					Debug.LogError(string.Format("UnitData.GetHeroData(IHeroData loadedHeroData) ERROR! loadedHeroData was null."));
					return null;
				}
				return new HeroData(loadedHeroData);
			}
			public static UnitData GetMonsterData(CharacterData.Enemy.IEnemyUnitData loadedEnemyData)
			{
				if (loadedEnemyData == null)
				{
					Debug.LogError(string.Format("UnitData.GetHeroData(IEnemyUnitData loadedEnemyData) ERROR! loadedEnemyData was null."));
					return null;
				}
				return new MonsterData(loadedEnemyData);
			}
			#endregion
			#region Protected Methods
			protected ActionDiceFace[] ParseDiceFaces(System.Collections.ObjectModel.ReadOnlyCollection<ActionDiceFace> loadedDiceFaces)
			{
				return loadedDiceFaces.ToArray();
			}

			protected IAbility[] ParseAbilities(System.Collections.ObjectModel.ReadOnlyCollection<CharacterData.Ability.IAbilityData> loadedAbilityData)
			{
				// Null entries are dropped and the remaining entries keep their order, each
				// wrapped in a new Ability. For example, three entries with the middle one null
				// yield an array of two abilities.
				return loadedAbilityData.Where((abilityData) => abilityData != null).Select((abilityData) => { return new Ability(abilityData); } ).ToArray();
			}

			/// <summary>
			/// aiData is read without a null check, so a null value throws on the first line.
			/// </summary>
			protected void ParseAIData(CharacterData.IArtificialIntelligenceData aiData)
			{
				offensiveThreshold = aiData.OffensiveThreshold;
				defensiveThreshold = aiData.DefensiveThreshold;
				// Each list is copied, so the stored AI settings do not share a list with the
				// loaded data.
				offensiveTargets = new List<CharacterData.AITarget>(aiData.OffensiveTargets);
				defensiveTargets = new List<CharacterData.AITarget>(aiData.DefensiveTargets);
				neutralTargets = new List<CharacterData.AITarget>(aiData.NeutralTargets);
				moveActions = new List<IAgentAction>(aiData.MovementAgentActions);
				aimedActions = new List<IAgentAction>(aiData.AimedAgentActions);
			}
			#endregion
		}
	}
}
