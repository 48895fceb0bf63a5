/*
 * Models a hero unit with four equipment slots (armor, crystal, trinket, weapon), derives values
 * from them, and serializes the build by identifier. EquipItem and UnequipItem choose a slot from
 * the item's Type. They then raise CommunicationHub.OnHeroItemEquipped or OnHeroItemUnequipped,
 * followed by the local HeroBuildUpdated event. ActionDieFaces and HeroLevel are recomputed from
 * the slots on every read. GetObjectData writes identifiers under constant keys, and the
 * serialization constructor resolves them again through HeroUnitAssetRegistry and LootAccess, with
 * an empty string marking an empty slot.
 */
namespace GuildHall.MetaStateData
{
	#region Library Imports
	using System;
	using System.Linq;
	using System.Runtime.Serialization;
	using CharacterData.Hero;
	using Communications;
	using Extensions;
	using Loot;
	using Loot.Armor;
	using Loot.Crystal;
	using Loot.Trinket;
	using Loot.Weapon;
	using ReusableScripts.MonoBehaviours;
	using Unit.Registry;
	using UnityEngine;
	using UnityEngine.Events;

	#endregion

	[Serializable]
	public class HeroBuild : ISerializable
	{
		#region Fields

		/// <summary>
		/// Keys shared by GetObjectData and the serialization constructor. Both must use the same
		/// string, and renaming one makes GetString throw when reading data saved under the old
		/// key.
		/// </summary>
		private const string _equippedArmorSerializationIdentifier = "Equipped Armor";
		private const string _equippedCrystalSerializationIdentifier = "Equipped Crystal";
		private const string _equippedTrinketSerializationIdentifier = "Equipped Trinket";
		private const string _equippedWeaponSerializationIdentifier = "Equipped Weapon";
		private const string _heroUnitSerializationIdentifier = "Hero Unit";

		/// <summary>
		/// A null slot means nothing is equipped there; every reader in this class checks for null
		/// before using a slot, except HeroSendInformation, which passes it on.
		/// </summary>
		private ArmorItemData _equippedArmorItem;
		private CrystalItemData _equippedCrystalItem;
		private TrinketItemData _equippedTrinketItem;
		private WeaponItemData _equippedWeaponItem;
		private HeroUnitData _heroUnit;

		/// <summary>
		/// Raised after each EquipItem and UnequipItem call. Because it is a field initializer, it
		/// is created under every constructor, including the deserialization one.
		/// </summary>
		public readonly UnityEvent HeroBuildUpdated = new UnityEvent();

		#endregion

		#region Constructors

		/// <summary>
		/// Starts with all four slots empty.
		/// </summary>
		public HeroBuild(HeroUnitData heroUnit)
		{
			_heroUnit = heroUnit;
		}

		/// <summary>
		/// Checks the item count limit before equipping anything. If the check fails, the build
		/// keeps only the hero, with every slot empty.
		/// </summary>
		public HeroBuild(HeroUnitData heroUnit, params LootItemData[] equippedItems) : this(heroUnit)
		{
			if (equippedItems.Length > 4)
			{
				Debug.LogError("Can not equip more than 4 items total.");
				return;
			}

			for (int i = 0; i < equippedItems.Length - 1; i++)
			{
				if (!equippedItems.Where(curItem => equippedItems[i] != curItem).All(curItem => (!(equippedItems[i].Type == curItem.Type))))
					continue;

				Debug.LogError("Can not equip more than one of the same type of item.");
				return;
			}

			// Items are equipped in array order through EquipItem, so each one raises the hub's
			// equip event. HeroBuildUpdated cannot have listeners yet inside a constructor, so
			// only hub listeners see these calls.
			foreach (LootItemData equippedItem in equippedItems)
				EquipItem(equippedItem);
		}

		/// <summary>
		/// Rebuilds a build from the identifiers GetObjectData wrote. An empty string leaves a slot
		/// null, and the as cast also leaves it null when the lookup returns an item of another
		/// class. No equip events are raised, because the fields are set directly.
		/// </summary>
		public HeroBuild(SerializationInfo info, StreamingContext context)
		{
			string heroUnitIdentifier = info.GetString(_heroUnitSerializationIdentifier);
			string armorItemIdentifier = info.GetString(_equippedArmorSerializationIdentifier);
			string crystalItemIdentifier = info.GetString(_equippedCrystalSerializationIdentifier);
			string trinketItemIdentifier = info.GetString(_equippedTrinketSerializationIdentifier);
			string weaponItemIdentifier = info.GetString(_equippedWeaponSerializationIdentifier);

			// The as cast yields null when the registry's result is not HeroUnitData, and later
			// reads of _heroUnit, such as ActionDieFaces or GetObjectData, would then throw.
			_heroUnit = HeroUnitAssetRegistry.Instance.GetUnitData(heroUnitIdentifier) as HeroUnitData;

			if (!string.IsNullOrEmpty(armorItemIdentifier))
				_equippedArmorItem = LootAccess.Instance.GetLootItemFromIdentifier(armorItemIdentifier) as ArmorItemData;

			if (!string.IsNullOrEmpty(crystalItemIdentifier))
				_equippedCrystalItem = LootAccess.Instance.GetLootItemFromIdentifier(crystalItemIdentifier) as CrystalItemData;

			if (!string.IsNullOrEmpty(trinketItemIdentifier))
				_equippedTrinketItem = LootAccess.Instance.GetLootItemFromIdentifier(trinketItemIdentifier) as TrinketItemData;

			if (!string.IsNullOrEmpty(weaponItemIdentifier))
				_equippedWeaponItem = LootAccess.Instance.GetLootItemFromIdentifier(weaponItemIdentifier) as WeaponItemData;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Collects armor, weapon and trinket faces in that order, then always appends the faces of
		/// one crystal level entry, even when no crystal is equipped.
		/// </summary>
		public SolroRel.ActionDiceFace[] ActionDieFaces
		{
			get
			{
				var returnValue = new System.Collections.Generic.List<SolroRel.ActionDiceFace>();

				if (_equippedArmorItem != null)
					returnValue.AddRange(_equippedArmorItem.DieFaces);

				if (_equippedWeaponItem != null)
					returnValue.AddRange(_equippedWeaponItem.DieFaces);

				if (_equippedTrinketItem != null)
					returnValue.AddRange(_equippedTrinketItem.DieFaces);

				// The crystal counts only when one is equipped and the hero's UsableCrystalColors
				// has its color; otherwise the default CrystalColor path at level 0 is used.
				// Example: a level 2 crystal of a usable color selects that color's path and its
				// level 2 entry. The same crystal on a hero who cannot use it falls back to the
				// default color at level 0.
				var useCrystal = _equippedCrystalItem != null && _heroUnit.UsableCrystalColors.Has(_equippedCrystalItem.Color);
				// First throws InvalidOperationException when no path matches the chosen color or
				// no entry matches the chosen level. Every hero therefore needs a default-color
				// path with a level 0 entry for this property to work without a usable crystal.
				CrystalPathData crystalPath = _heroUnit.CrystalPathStats.First(x => x.CrystalColor == (useCrystal ? _equippedCrystalItem.Color : default(SolroRel.CrystalColor)));
				CrystalLevelData crystalLevelData = crystalPath.CrystalLevelData.First(x => x.Level == (useCrystal ? _equippedCrystalItem.Level : 0));
				returnValue.AddRange(crystalLevelData.DieFaces);

				return returnValue.ToArray();
			}
		}

		public ArmorItemData EquippedArmorItem
		{
			get { return _equippedArmorItem; }
		}

		public CrystalItemData EquippedCrystalItem
		{
			get { return _equippedCrystalItem; }
		}

		public TrinketItemData EquippedTrinketItem
		{
			get { return _equippedTrinketItem; }
		}

		public WeaponItemData EquippedWeaponItem
		{
			get { return _equippedWeaponItem; }
		}

		/// <summary>
		/// Sums the levels of the equipped items, with empty slots counting 0. For example, armor
		/// at level 2 plus a weapon at level 3, with no crystal or trinket, gives 5.
		/// </summary>
		public int HeroLevel
		{
			get
			{
				return (_equippedArmorItem == null ? 0 : _equippedArmorItem.Level) +
				       (_equippedCrystalItem == null ? 0 : _equippedCrystalItem.Level) +
				       (_equippedTrinketItem == null ? 0 : _equippedTrinketItem.Level) +
				       (_equippedWeaponItem == null ? 0 : _equippedWeaponItem.Level);
			}
		}

		/// <summary>
		/// Builds a new GameHeroData on every read, passing null for any empty slot.
		/// </summary>
		public SolroRel.Adventures.GameHeroData HeroSendInformation
		{
			get { return new SolroRel.Adventures.GameHeroData(_heroUnit, _equippedArmorItem, _equippedCrystalItem, _equippedTrinketItem, _equippedWeaponItem); }
		}

		public HeroUnitData HeroUnit
		{
			get { return _heroUnit; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Picks the slot from lootItem.Type and casts the item to that slot's class, so a Type
		/// that disagrees with the runtime class throws InvalidCastException. A null lootItem
		/// throws NullReferenceException. Backpack, like any unlisted type, reaches the default
		/// case and throws before any event is raised.
		/// </summary>
		public void EquipItem(LootItemData lootItem)
		{
			switch (lootItem.Type)
			{
				case ItemType.Consumable:
					Debug.LogError("Can not equip a consumable item.");
					break;
				case ItemType.Weapon:
					// Replacing an item goes through UnequipItem. Listeners first receive
					// OnHeroItemUnequipped and HeroBuildUpdated for the old item, then the equip
					// events for the new one, so HeroBuildUpdated fires twice.
					if (_equippedWeaponItem != null)
						UnequipItem(_equippedWeaponItem);

					_equippedWeaponItem = (WeaponItemData)lootItem;
					break;
				case ItemType.Armor:
					if (_equippedArmorItem != null)
						UnequipItem(_equippedArmorItem);

					_equippedArmorItem = (ArmorItemData)lootItem;
					break;
				case ItemType.Crystal:
					if (_equippedCrystalItem != null)
						UnequipItem(_equippedCrystalItem);

					_equippedCrystalItem = (CrystalItemData)lootItem;
					break;
				case ItemType.Trinket:
					if (_equippedTrinketItem != null)
						UnequipItem(_equippedTrinketItem);

					_equippedTrinketItem = (TrinketItemData)lootItem;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnHeroItemEquipped.Invoke(lootItem);
			HeroBuildUpdated.Invoke();
		}

		/// <summary>
		/// Returns whether an item is equipped by this hero.
		/// </summary>
		/// <param name="lootItem">The item to check equipped status of.</param>
		public bool ItemIsEquipped(LootItemData lootItem)
		{
			// Compares the item, using ==, with only the slot that matches its Type. An item whose
			// slot holds a different item returns false.
			switch (lootItem.Type)
			{
				case ItemType.Consumable:
				case ItemType.Backpack:
					throw new ArgumentException("Can't check if a consumable or backpack is equipped by a character.", "lootItem");
				case ItemType.Weapon:
					return lootItem == EquippedWeaponItem;
				case ItemType.Armor:
					return lootItem == EquippedArmorItem;
				case ItemType.Crystal:
					return lootItem == EquippedCrystalItem;
				case ItemType.Trinket:
					return lootItem == EquippedTrinketItem;
				default:
					throw new ArgumentOutOfRangeException("lootItem", "Item type could not be identified.");
			}
		}

		/// <summary>
		/// Clears the slot chosen by lootItem.Type without checking that lootItem is the item in
		/// it. It then raises OnHeroItemUnequipped with the passed item, followed by
		/// HeroBuildUpdated. A Backpack reaches the default case here and throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void UnequipItem(LootItemData lootItem)
		{
			switch (lootItem.Type)
			{
				case ItemType.Consumable:
					Debug.LogError("Can not unequip a consumable item.");
					break;
				case ItemType.Weapon:
					_equippedWeaponItem = null;
					break;
				case ItemType.Armor:
					_equippedArmorItem = null;
					break;
				case ItemType.Crystal:
					_equippedCrystalItem = null;
					break;
				case ItemType.Trinket:
					_equippedTrinketItem = null;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnHeroItemUnequipped.Invoke(lootItem);
			HeroBuildUpdated.Invoke();
		}

		#endregion

		#region Interface Implementations

		#region ISerializable

		/// <summary>
		/// Writes the hero's Identifier and each item's UniqueIdentifier, using string.Empty for an
		/// empty slot, which the serialization constructor reads back as no item. A null _heroUnit
		/// throws here.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(_heroUnitSerializationIdentifier, _heroUnit.Identifier);
			info.AddValue(_equippedArmorSerializationIdentifier, _equippedArmorItem == null ? string.Empty : _equippedArmorItem.UniqueIdentifier);
			info.AddValue(_equippedCrystalSerializationIdentifier, _equippedCrystalItem == null ? string.Empty : _equippedCrystalItem.UniqueIdentifier);
			info.AddValue(_equippedTrinketSerializationIdentifier, _equippedTrinketItem == null ? string.Empty : _equippedTrinketItem.UniqueIdentifier);
			info.AddValue(_equippedWeaponSerializationIdentifier, _equippedWeaponItem == null ? string.Empty : _equippedWeaponItem.UniqueIdentifier);
		}

		#endregion

		#endregion
	}
}
