/*
 * Drives a UI card for one unit. It holds the unit's data, four equipment slots (armor, crystal,
 * trinket, weapon), an assigned die face and a difficulty setting, and it publishes each change
 * through serialized Unity events for the card's widgets. GetBaseStats builds the unit's base
 * stats from the unit type and, for heroes, from the equipped crystal, and caches them. The
 * calculated armor, health and movement getters then add equipment modifiers and scale the result
 * by difficulty. The unit and item setters store the new value and then invoke events carrying
 * recomputed totals. Abilities are split into active and passive lists, and pointer clicks and
 * hovers are forwarded as unit-data events.
 */
using System.Collections.Generic;
using System.Linq;
using CharacterData.Ability;
using CharacterData.Enemy;
using CharacterData.Hero;
using CharacterData.Spawner;
using Extensions;
using Loot.Armor;
using Loot.Crystal;
using Loot.Trinket;
using Loot.Weapon;
using SolroRel;
using Unit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEvent;

namespace UnitCard.Data
{
	/// <summary>
	/// ExecuteInEditMode makes Unity run this component's lifecycle callbacks in the editor as well
	/// as in play mode.
	/// </summary>
	[ExecuteInEditMode]
	public class CardManager : UIBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
	{
		/// <summary>
		/// These public events receive the card's current _unitData, which is null while no unit is
		/// assigned.
		/// </summary>
		public UnitDataEvent OnCardHoverEnter;
		public UnitDataEvent OnCardHoverExit;
		public UnitDataEvent OnCardSelected;

		[SerializeField]
		private ArmorItemData _armorItem;
		[SerializeField]
		private ActionDiceFace _assignedDieFace;
		[SerializeField]
		private CrystalItemData _crystalItem;
		/// <summary>
		/// Cached, unserialized base stats. Only GetBaseStats writes this field. It runs from the
		/// UnitData and CrystalItem setters, or lazily from any stat or ability getter that finds
		/// the cache null.
		/// </summary>
		private UnitBaseStats _currentUnitBaseStats;
		/// <summary>
		/// When this is null, none of the calculated getters apply difficulty scaling.
		/// </summary>
		[SerializeField]
		private DifficultySetting.Difficulty _difficultySetting;
		[SerializeField]
		private bool _isActiveCard;
		[SerializeField]
		private BoolEvent _onActiveChanged;
		[SerializeField]
		private LootItemDataEvent _onArmorChanged;
		[SerializeField]
		private ActionDieFaceEvent _onAssignedDieFaceChanged;
		[SerializeField]
		private LootItemDataEvent _onCrystalChanged;
		[SerializeField]
		private IntegerEvent _onCurrentArmorSet;
		[SerializeField]
		private IntegerEvent _onCurrentHealthSet;
		[SerializeField]
		private IntegerEvent _onMaxArmorChanged;
		[SerializeField]
		private IntegerEvent _onMaxHealthChanged;
		[SerializeField]
		private IntegerEvent _onMaxMovementChanged;
		[SerializeField]
		private StatusEffectEvent _onStatusEffectAdded;
		[SerializeField]
		private StatusEffectEvent _onStatusEffectRemoved;
		[SerializeField]
		private LootItemDataEvent _onTrinketChanged;
		[SerializeField]
		private UnitDataEvent _onUnitChanged;
		[SerializeField]
		private LootItemDataEvent _onWeaponChanged;
		[SerializeField]
		private TrinketItemData _trinketItem;
		[SerializeField]
		private UnitData _unitData;
		[SerializeField]
		private WeaponItemData _weaponItem;

		/// <summary>
		/// An ability counts as active when its casting die face is not None or when it triggers on
		/// cast. PassiveAbilities uses the exact negation, so each collected ability lands in one
		/// of the two lists. A new list is built on every read, and it is empty when there is no
		/// unit or no base stats.
		/// </summary>
		public IEnumerable<AbilityData> ActiveAbilities
		{
			get
			{
				var activeAbilities = new List<AbilityData>();

				// Safety code in case something fails somewhere or someone did something they shouldn't have
				if (_currentUnitBaseStats == null) { GetBaseStats(); }
				// Hopefully this will not happen
				if (_unitData == null || _currentUnitBaseStats == null) { return activeAbilities; }
				// Grab active abilities from base stats
				activeAbilities.AddRange(_currentUnitBaseStats.Abilities.Where(ability => ability != null).Where(x => x.CastingRequirement != ActionDiceFace.None || x.TriggerType == SolroRel.Abilities.AbilityTriggerType.OnCast));
				// Grab active abilities from armor
				if (_armorItem != null)
				{	activeAbilities.AddRange(_armorItem.Abilities.Where(x => x.CastingRequirement != ActionDiceFace.None || x.TriggerType == SolroRel.Abilities.AbilityTriggerType.OnCast)); }
				// Grab active abilities from crystal
				if (_crystalItem != null)
				{	activeAbilities.AddRange(_crystalItem.Abilities.Where(x => x.CastingRequirement != ActionDiceFace.None || x.TriggerType == SolroRel.Abilities.AbilityTriggerType.OnCast));}
				// Grab active abilities from trinket
				if (_trinketItem != null)
				{	activeAbilities.AddRange(_trinketItem.Abilities.Where(x => x.CastingRequirement != ActionDiceFace.None || x.TriggerType == SolroRel.Abilities.AbilityTriggerType.OnCast));}
				// Grab active abilities from weapon
				if (_weaponItem != null)
				{	activeAbilities.AddRange(_weaponItem.Abilities.Where(x => x.CastingRequirement != ActionDiceFace.None || x.TriggerType == SolroRel.Abilities.AbilityTriggerType.OnCast));}

				// Non-hero units get the collected list unchanged; only heroes get the 重击！
				// handling below.
				if (!(_unitData is HeroUnitData))
				{ return activeAbilities; }
				// Add or remove standard active stuff from Heroes
				if (_weaponItem != null)
				{
					// With a weapon equipped, every ability named 重击！ is removed, whichever source
					// supplied it, the weapon included.
					activeAbilities.RemoveAll(x => x.Name == "重击！");
				}
				else if (activeAbilities.All(x => x.Name != "重击！"))
				{
					// Without a weapon, the 重击！ ability from the hero's colour-0, level-0 crystal
					// entry is added once, unless some source already supplied it. First throws
					// InvalidOperationException if that entry or ability is missing.
					activeAbilities.Add(
					                    ((HeroUnitData)_unitData).CrystalPathStats.First(x => x.CrystalColor == 0)
					                                             .CrystalLevelData.First(x => x.Level == 0)
					                                             .Abilities.First(x => x.Name == "重击！")
					                   );
				}
				return activeAbilities;
			}
		}
		/// <summary>
		/// Armor does not feed into base stats, so the cache is not rebuilt. Only the totals are
		/// republished, with _onUnitChanged fired last.
		/// </summary>
		public ArmorItemData ArmorItem
		{
			get { return _armorItem; }
			set
			{
				_armorItem = value;
				_onArmorChanged.Invoke(value);
				_onMaxHealthChanged.Invoke(CalculatedMaxHealth);
				_onMaxArmorChanged.Invoke(CalculatedMaxArmor);
				_onMaxMovementChanged.Invoke(CalculatedMovement);
				_onUnitChanged.Invoke(_unitData);
			}
		}
		/// <summary>
		/// The die face is stored and published only; it plays no part in any calculated stat.
		/// </summary>
		public ActionDiceFace AssignedDieFace
		{
			get { return _assignedDieFace; }
			set
			{
				_assignedDieFace = value;
				_onAssignedDieFaceChanged.Invoke(value);
			}
		}
		/// <summary>
		/// Non-heroes get base armor only, scaled by the enemy modifier when the unit is an enemy
		/// and a difficulty is set. Heroes add all four item modifiers and then apply the player
		/// modifier. Example: hero base 3, armor item +2, modifier 0.8 gives RoundToInt(4.0) = 4.
		/// </summary>
		public int CalculatedMaxArmor
		{
			get
			{
				var maxArmor = 0;

				// Safety code in case something fails somewhere or someone did something they shouldn't have
				if (_currentUnitBaseStats == null) { GetBaseStats(); }
				// Hopefully this will not happen
				if (_unitData == null || _currentUnitBaseStats == null) { return 0; }

				maxArmor += _currentUnitBaseStats.MaxArmor;
				// Skip everything about armor for non-player stuff
				if (!(_unitData is HeroUnitData))
				{ return _unitData is EnemyUnitData && _difficultySetting != null ? Mathf.RoundToInt(maxArmor * _difficultySetting.EnemyArmorStatModifier) : maxArmor; }

				if (_armorItem != null)	        {	maxArmor += _armorItem.ArmorModification;   }
				if (_crystalItem != null)		{	maxArmor += _crystalItem.ArmorModification;	}
				if (_trinketItem != null)		{	maxArmor += _trinketItem.ArmorModification;	}
				if (_weaponItem != null)		{	maxArmor += _weaponItem.ArmorModification;	}
				if (_difficultySetting != null)
				{
					// Mathf.RoundToInt sends exact halves to the even integer, so a scaled 2.5
					// becomes 2.
					if (UnitData is HeroUnitData)	{	maxArmor = Mathf.RoundToInt(maxArmor * _difficultySetting.PlayerArmorStatModifier); }
					else if (UnitData is EnemyUnitData)	{	maxArmor = Mathf.RoundToInt(maxArmor * _difficultySetting.EnemyArmorStatModifier);  }
				}
				return maxArmor;
			}
		}
		/// <summary>
		/// Unlike armor, heroes and enemies both receive item health modifiers, while other types
		/// return base health unscaled. Scaling is chosen by exact runtime type. Example: enemy
		/// base 10, a +2 trinket and enemy modifier 1.5 give RoundToInt(18.0) = 18.
		/// </summary>
		public int CalculatedMaxHealth
		{
			get
			{
				var maxHealth = 0;

				// Safety code in case something fails somewhere or someone did something they shouldn't have
				if (_currentUnitBaseStats == null) { GetBaseStats(); }
				// Hopefully this will not happen
				if (_unitData == null || _currentUnitBaseStats == null) { return 0; }

				maxHealth += _currentUnitBaseStats.MaxHealth;
				// Skip everything about health for anything that is neither hero nor enemy
				if (!(_unitData is HeroUnitData) && !(_unitData is EnemyUnitData))
				{	return maxHealth;	}

				if (_armorItem != null)         {  maxHealth += _armorItem.HealthModification;  }
				if (_crystalItem != null)		{  maxHealth += _crystalItem.HealthModification;  }
				if (_trinketItem != null)		{  maxHealth += _trinketItem.HealthModification;  }
				if (_weaponItem != null)        {  maxHealth += _weaponItem.HealthModification;  }
				if (_difficultySetting != null)
				{
					if (UnitData.GetType() == typeof(HeroUnitData))	{  maxHealth = Mathf.RoundToInt(maxHealth * _difficultySetting.PlayerHealthStatModifier);  }
					else if (UnitData.GetType() == typeof(EnemyUnitData)) {  maxHealth = Mathf.RoundToInt(maxHealth * _difficultySetting.EnemyHealthStatModifier);  }
				}
				return maxHealth;
			}
		}
		/// <summary>
		/// Spawners report 0, and enemies report base movement scaled only by the enemy modifier,
		/// with no item modifiers. Any other unit, such as a hero, adds the item movement modifiers
		/// and then takes the player modifier.
		/// </summary>
		public int CalculatedMovement
		{
			get
			{
				var movement = 0;

				// Safety code in case something fails somewhere or someone did something they shouldn't have
				if (_currentUnitBaseStats == null) { GetBaseStats(); }
				// Hopefully this will not happen
				if (_unitData == null || _currentUnitBaseStats == null) { return 0; }

				movement += _currentUnitBaseStats.Movement;
				// Skip everything about movement for non-player or spawner stuff
				if (_unitData is SpawnerUnitData) { return 0; }
				if (_unitData is EnemyUnitData)	{ return _difficultySetting != null ? Mathf.RoundToInt(movement * _difficultySetting.EnemyMovementStatModifier) : movement; }

				if (_armorItem != null)			{ movement += _armorItem.MovementModification; }
				if (_crystalItem != null)		{ movement += _crystalItem.MovementModification; }
				if (_trinketItem != null)		{ movement += _trinketItem.MovementModification; }
				if (_weaponItem != null)		{ movement += _weaponItem.MovementModification; }
				if (_difficultySetting != null)
				{
					if (UnitData is HeroUnitData)	{ movement = Mathf.RoundToInt(movement * _difficultySetting.PlayerMovementStatModifier); }
					else if (UnitData is EnemyUnitData)	{ movement = Mathf.RoundToInt(movement * _difficultySetting.EnemyMovementStatModifier); }
				}
				return movement;
			}
		}
		/// <summary>
		/// GetBaseStats must run before the events, because a hero's base stats come from the
		/// crystal's colour and level. The max-stat events then carry totals for the new crystal.
		/// </summary>
		public CrystalItemData CrystalItem
		{
			get { return _crystalItem; }
			set
			{
				_crystalItem = value;
				GetBaseStats();
				_onCrystalChanged.Invoke(value);
				_onMaxHealthChanged.Invoke(CalculatedMaxHealth);
				_onMaxArmorChanged.Invoke(CalculatedMaxArmor);
				_onMaxMovementChanged.Invoke(CalculatedMovement);
				_onUnitChanged.Invoke(_unitData);
			}
		}
		/// <summary>
		/// Write-only: the value is not stored here, only forwarded to the listeners that show it.
		/// </summary>
		public int CurrentArmor { set {  _onCurrentArmorSet.Invoke(value); } }
		public UnitBaseStats CurrentBaseStats { get { return _currentUnitBaseStats; } }
		/// <summary>
		/// Like CurrentArmor, this value is only forwarded to listeners and never kept.
		/// </summary>
		public int CurrentHealth { set { _onCurrentHealthSet.Invoke(value); }  }
		/// <summary>
		/// Setting the difficulty only stores it. No stat events fire, so displayed maxima keep
		/// their old values until a unit or item setter republishes them.
		/// </summary>
		public DifficultySetting.Difficulty DifficultySetting
		{
			get { return _difficultySetting; }
			set { _difficultySetting = value;}
		}
		public bool IsActiveCard
		{
			get { return _isActiveCard; }
			set
			{
				_isActiveCard = value;
				_onActiveChanged.Invoke(value);
			}
		}
		/// <summary>
		/// This list gets no 重击！ adjustment; that handling exists only in ActiveAbilities.
		/// </summary>
		public IEnumerable<AbilityData> PassiveAbilities
		{
			get
			{
				var passiveAbilities = new List<AbilityData>();

				// Safety code in case something fails somewhere or someone did something they shouldn't have
				if (_currentUnitBaseStats == null) { GetBaseStats(); }
				// Hopefully this will not happen
				if (_unitData == null || _currentUnitBaseStats == null) { return passiveAbilities; }
				// Grab passive abilities from base stats
				passiveAbilities.AddRange(_currentUnitBaseStats.Abilities.Where(ability => ability != null).Where(x => x.CastingRequirement == ActionDiceFace.None && !(x.TriggerType == SolroRel.Abilities.AbilityTriggerType.OnCast)));
				// Grab passive abilities from armor
				if (_armorItem != null)
				{	passiveAbilities.AddRange(_armorItem.Abilities.Where(x => x.CastingRequirement == ActionDiceFace.None && !(x.TriggerType == SolroRel.Abilities.AbilityTriggerType.OnCast))); }
				// Grab passive abilities from crystal
				if (_crystalItem != null)
				{	passiveAbilities.AddRange(_crystalItem.Abilities.Where(x => x.CastingRequirement == ActionDiceFace.None && !(x.TriggerType == SolroRel.Abilities.AbilityTriggerType.OnCast)));}
				// Grab passive abilities from trinket
				if (_trinketItem != null)
				{	passiveAbilities.AddRange(_trinketItem.Abilities.Where(x => x.CastingRequirement == ActionDiceFace.None && !(x.TriggerType == SolroRel.Abilities.AbilityTriggerType.OnCast)));}
				// Grab passive abilities from weapon
				if (_weaponItem != null)
				{	passiveAbilities.AddRange(_weaponItem.Abilities.Where(x => x.CastingRequirement == ActionDiceFace.None && !(x.TriggerType == SolroRel.Abilities.AbilityTriggerType.OnCast))); }

				return passiveAbilities;
			}
		}
		/// <summary>
		/// Reads and writes the same field as DifficultySetting.
		/// </summary>
		public DifficultySetting.Difficulty Setting { get { return _difficultySetting; }  set { _difficultySetting = value;  }}
		/// <summary>
		/// Trinkets do not affect base stats; the totals are republished, with _onUnitChanged fired
		/// last.
		/// </summary>
		public TrinketItemData TrinketItem
		{
			get { return _trinketItem; }
			set
			{
				_trinketItem = value;
				_onTrinketChanged.Invoke(value);
				_onMaxHealthChanged.Invoke(CalculatedMaxHealth);
				_onMaxArmorChanged.Invoke(CalculatedMaxArmor);
				_onMaxMovementChanged.Invoke(CalculatedMovement);
				_onUnitChanged.Invoke(_unitData);
			}
		}
		/// <summary>
		/// The cache is rebuilt first, so the max-stat events carry values for the new unit; a null
		/// unit clears the cache and those events report 0. Unlike the item setters, _onUnitChanged
		/// fires before the max-stat events.
		/// </summary>
		public UnitData UnitData
		{
			get { return _unitData; }
			set
			{
				_unitData = value;
				GetBaseStats();
				_onUnitChanged.Invoke(value);
				_onMaxHealthChanged.Invoke(CalculatedMaxHealth);
				_onMaxArmorChanged.Invoke(CalculatedMaxArmor);
				_onMaxMovementChanged.Invoke(CalculatedMovement);
			}
		}
		/// <summary>
		/// Changing the weapon also changes whether ActiveAbilities includes 重击！ for heroes.
		/// Listeners of _onUnitChanged, fired last, can re-read the list then.
		/// </summary>
		public WeaponItemData WeaponItem
		{
			get { return _weaponItem; }
			set
			{
				_weaponItem = value;
				_onWeaponChanged.Invoke(value);
				_onMaxHealthChanged.Invoke(CalculatedMaxHealth);
				_onMaxArmorChanged.Invoke(CalculatedMaxArmor);
				_onMaxMovementChanged.Invoke(CalculatedMovement);
				_onUnitChanged.Invoke(_unitData);
			}
		}

		/// <summary>
		/// Status effects are not tracked by the card; they are only forwarded to listeners, as are
		/// removals.
		/// </summary>
		public void AddStatusEffect(SolroRel.Abilities.StatusEffects.StatusEffect statusEffect)
		{
			_onStatusEffectAdded.Invoke(statusEffect);
		}

		public void RemoveStatusEffect(SolroRel.Abilities.StatusEffects.StatusEffect statusEffect)
		{
			_onStatusEffectRemoved.Invoke(statusEffect);
		}

		/// <summary>
		/// Matches on the exact runtime type of the unit, so a subclass of a known unit type is not
		/// matched and reaches the exception at the end.
		/// </summary>
		private void GetBaseStats()
		{
			// Exit early if the unit data has been made null
			if (_unitData == null)
			{
				_currentUnitBaseStats = null;
				return;
			}
			// Each of the different unit types gets its base stats in its own way
			if (_unitData.GetType() == typeof(HeroUnitData))
			{
				var heroUnitData = _unitData as HeroUnitData;
				CrystalLevelData crystal;
				// No crystal, return to basic stuff
				if (_crystalItem == null || !heroUnitData.UsableCrystalColors.Has(_crystalItem.Color))
				{	crystal = heroUnitData.CrystalPathStats.First(x => x.CrystalColor == 0).CrystalLevelData.First(x => x.Level == 0);	}
				// Otherwise grab from crystal data levels
				else	{	crystal = heroUnitData.CrystalPathStats.First(x => x.CrystalColor == _crystalItem.Color).CrystalLevelData.First(x => x.Level == _crystalItem.Level);	}

				_currentUnitBaseStats = new UnitBaseStats
				{
					MaxArmor = crystal.Armor,
					MaxHealth = crystal.Health,
					Movement = crystal.Movement,
					Abilities = crystal.Abilities,
					DieFaces = crystal.DieFaces
				};
			}
			else if (_unitData.GetType() == typeof(EnemyUnitData))
			{
				var enemyUnitData = _unitData as EnemyUnitData;
				if (enemyUnitData == null) { throw new System.ArgumentException("No idea how this happened."); }
				_currentUnitBaseStats = new UnitBaseStats
				{
					MaxArmor = enemyUnitData.Armor,
					MaxHealth = enemyUnitData.Health,
					Movement = enemyUnitData.Movement,
					DieFaces = enemyUnitData.DieFaces,
					Abilities = enemyUnitData.Abilities
				};
			}
			else if (_unitData.GetType() == typeof(SpawnerUnitData))
			{
				var spawnerUnitData = _unitData as SpawnerUnitData;
				if (spawnerUnitData == null) { throw new System.ArgumentException("No idea how this happened"); }
				// Spawners get zero movement and empty ability and die-face lists, so the ability
				// getters find lists rather than null.
				_currentUnitBaseStats = new UnitBaseStats
				{
					MaxArmor = spawnerUnitData.Armor,
					MaxHealth = spawnerUnitData.Health,
					Movement = 0,
					Abilities = new List<AbilityData>(),
					DieFaces = new List<ActionDiceFace>()
				};
			}
			else
			{
				throw new System.ArgumentException("The unit data was not any of the known types.");
			}
		}

		/// <summary>
		/// Pointer callbacks reach this component only through Unity's event system, which needs an
		/// EventSystem and a raycaster that hits the card.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			OnCardSelected.Invoke(_unitData);
		}
		public void OnPointerEnter(PointerEventData eventData)
		{
			OnCardHoverEnter.Invoke(_unitData);
		}
		public void OnPointerExit(PointerEventData eventData)
		{
			OnCardHoverExit.Invoke(_unitData);
		}
	}
}
