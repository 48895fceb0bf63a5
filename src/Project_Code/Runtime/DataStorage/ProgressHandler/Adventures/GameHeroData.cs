/*
 * Models one hero the player owns: a base hero definition plus optional armor, crystal, trinket
 * and weapon items, along with spawn health, lock state, party slot and a player-chosen name.
 * Health, armor, movement, abilities and dice faces are computed on each read. The equipped
 * crystal's colour and level choose a level row from the base hero's crystal paths, and each
 * equipped item adds its own part. Saving writes identifiers rather than objects, and loading
 * resolves them through the HeroRegistry and LootAccess singletons, so both must be ready before
 * deserialization. The player name is mirrored into the HeroList singleton.
 */
using System;
using DataStorage.Heroes;
using Loot;
using Loot.Armor;
using Loot.Crystal;
using Loot.Trinket;
using Loot.Weapon;
using ReusableScripts.Generic;

namespace SolroRel.Adventures
{
    using CharacterData;
    using CharacterData.Ability;
    using CharacterData.Hero;

    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using UnityEngine;

    [Serializable]
    public class GameHeroData : ISerializable
    {
        /// <summary>
        /// GetObjectData and the deserializing constructor share these keys. Renaming one makes
        /// GetString or GetInt32 throw when loading data saved under the old key.
        /// </summary>
        const string _baseHeroDataSerializationIdentifier = "Base Hero Data";
        const string _trinketItemSerializationIdentifier = "Trinket Item";
        const string _armorItemSerializationIdentifier = "Armor Item";
        const string _weaponItemSerializationIdentifier = "Weapon Item";
        const string _crystalItemSerializationIdentifier = "Crystal Item";
        const string _spawnHealthSerializationIdentifier = "Spawn Health";
        const string _partyIDSerializationIdentifier = "Party ID";
        const string _playerGivenNameSerializationIdentifier = "Player Given Name";
        const string _lockedSerilizationIdentifier = "Locked";

        [SerializeField] ArmorItemData _armor;
        [SerializeField] HeroUnitData _baseHeroData;
        [SerializeField] CrystalItemData _crystal;
        [SerializeField] TrinketItemData _trinket;
        [SerializeField] WeaponItemData _weapon;
        [SerializeField] string _playerGivenName = string.Empty;

        /// <summary>
        /// Holds -1 until SetSpawnHealthAmount stores a value, and is saved and restored as is.
        /// </summary>
        [SerializeField] int _spawnHealth = -1;
        [SerializeField] bool _locked = false;
        [SerializeField] PartyID _partyID;

        public GameHeroData()
        {
            
        }
        /// <summary>
        /// A base hero is required, but any item may be left null for an empty slot. If HeroList
        /// already holds an entry whose identifier matches the hero, that entry's name becomes the
        /// player-given name, so the new instance starts with the name stored there.
        /// </summary>
        public GameHeroData(HeroUnitData heroData, ArmorItemData armor = null, CrystalItemData crystal = null, TrinketItemData trinket = null, WeaponItemData weapon = null)
        {
            if(heroData == null)
            {
                throw new ArgumentNullException("heroData", "You can not pass a null reference for the hero data. That is required information.");
            }
            _baseHeroData = heroData;

            _armor = armor;
            _crystal = crystal;
            _trinket = trinket;
            _weapon = weapon;
            if(Singleton<HeroList>.Instance.Heroes.Any(hero => hero.UniqueIdentifier.Equals(heroData.Identifier)))
            {
                _playerGivenName = Singleton<HeroList>.Instance.Heroes.First(hero => hero.UniqueIdentifier.Equals(heroData.Identifier)).Name;
            }
        }

        /// <summary>
        /// Rebuilds a hero from the identifiers written by GetObjectData. Each item is looked up in
        /// LootAccess and cast directly to its slot type, so an identifier that resolves to a
        /// different item kind throws InvalidCastException.
        /// </summary>
        public GameHeroData(SerializationInfo info, StreamingContext context)
        {
            _baseHeroData = Singleton<HeroRegistry>.Instance.GetHeroByIdentifier(info.GetString(_baseHeroDataSerializationIdentifier));
            _armor = (ArmorItemData)Singleton<LootAccess>.Instance.GetLootItemFromIdentifier(info.GetString(_armorItemSerializationIdentifier));
            _crystal = (CrystalItemData)Singleton<LootAccess>.Instance.GetLootItemFromIdentifier(info.GetString(_crystalItemSerializationIdentifier));
            _trinket = (TrinketItemData)Singleton<LootAccess>.Instance.GetLootItemFromIdentifier(info.GetString(_trinketItemSerializationIdentifier));
            _weapon = (WeaponItemData)Singleton<LootAccess>.Instance.GetLootItemFromIdentifier(info.GetString(_weaponItemSerializationIdentifier));

            _spawnHealth = info.GetInt32(_spawnHealthSerializationIdentifier);
            _locked = info.GetBoolean(_lockedSerilizationIdentifier);
            _partyID = (PartyID)info.GetInt32(_partyIDSerializationIdentifier);
            _playerGivenName = info.GetString(_playerGivenNameSerializationIdentifier);
        }

        public string Name
        {
            get
            {
                // Falls back to DefaultName when the player-given name is null or empty.
                return string.IsNullOrEmpty(_playerGivenName) || _playerGivenName.Length <= 0 ? DefaultName : _playerGivenName;
            }
        }

        public string DefaultName
        {
            get
            {
                // Uses Unity's object truth test, so a missing or destroyed base hero yields the
                // literal "Default".
                return _baseHeroData ? _baseHeroData.DefaultName : "Default";
            }
        }

        /// <summary>
        /// Contains the name that the player has given this hero unit.
        /// </summary>
        public string PlayerGivenName
        {
            get
            {
                // Uses the same fallback as Name, so an unset player name reports DefaultName
                // rather than an empty string.
                return string.IsNullOrEmpty(_playerGivenName) || _playerGivenName.Length <= 0 ? DefaultName : _playerGivenName;
            }
        }

        public string HeroTitle
        {
            get
            {
                // The level shown is the sum of the equipped item levels. Example: armor at 2 and
                // weapon at 3, with no crystal or trinket, gives "Lvl. 5 - " followed by the base
                // hero's name.
                return string.Format("Lvl. {0} - {1}", _aggregateHeroLevel, _baseHeroData.Name);
            }
        }

        public GameObject HeroPrefab
        {
            get { return _baseHeroData.CharacterPrefab; }
        }

        public ArmorItemData ArmorItemData
        {
            get
            {
                return _armor;
            }
        }

        public IHeroData BaseHeroData
        {
            get
            {
                return _baseHeroData;
            }
        }

        public CrystalItemData CrystalItemData
        {
            get
            {
                return _crystal;
            }
        }

        public TrinketItemData TrinketItemData
        {
            get
            {
                return _trinket;
            }
        }

        public WeaponItemData WeaponItemData
        {
            get
            {
                return _weapon;
            }
        }

        int _aggregateHeroLevel
        {
            get
            {
                // Each empty slot adds 0, so a hero with nothing equipped is level 0.
                return (_armor ? _armor.Level : 0) + (_crystal ? _crystal.Level : 0) + (_trinket ? _trinket.Level : 0) + (_weapon ? _weapon.Level : 0);
            }
        }

        public int MaxHealth
        {
            get
            {
                // Adds each equipped item's HealthModification to the base health of the chosen
                // level row. Example: a base of 20 with a weapon at +5 and armor at -2 gives 23.
                // MaxArmor and Movement below follow the same pattern.
                return _currentHeroLevelData.Health + (_weapon != null ? _weapon.HealthModification : 0) + (_armor != null ? _armor.HealthModification : 0)
                       + (_crystal != null ? _crystal.HealthModification : 0) + (_trinket != null ? _trinket.HealthModification : 0);
            }
        }

        public int MaxArmor
        {
            get
            {
                return _currentHeroLevelData.Armor + (_weapon != null ? _weapon.ArmorModification : 0) + (_armor != null ? _armor.ArmorModification : 0)
                       + (_crystal != null ? _crystal.ArmorModification : 0) + (_trinket != null ? _trinket.ArmorModification : 0);
            }
        }

        public int Movement
        {
            get
            {
                return _currentHeroLevelData.Movement + (_weapon != null ? _weapon.MovementModification : 0) + (_armor != null ? _armor.MovementModification : 0)
                       + (_crystal != null ? _crystal.MovementModification : 0) + (_trinket != null ? _trinket.MovementModification : 0);
            }
        }

        public int SpawnHealth
        {
            get { return _spawnHealth; }
        }

        public bool Locked
        {
            get { return _locked; }
        }

        public PartyID PartyID
        {
            get { return _partyID; }
        }

        /// <summary>
        /// Recomputed on every read. With a crystal equipped, it takes the path matching the
        /// crystal's colour and the row matching its level. Without a crystal it uses colour 0 at
        /// level 0, and without a base hero it is null. First throws when no such path or row
        /// exists, so every crystal colour and level a hero can equip must be present in its
        /// CrystalPathStats.
        /// </summary>
        ICrystalLevelData _currentHeroLevelData
        {
            get
            {
                if(_crystal != null && _baseHeroData != null)
                {
                    return _baseHeroData.CrystalPathStats.First(x => x.CrystalColor == _crystal.Color).CrystalLevelData.First(x => x.Level == _crystal.Level);
                }
                if (_baseHeroData != null)
                {
                    return _baseHeroData.CrystalPathStats.First(x => x.CrystalColor == 0).CrystalLevelData.First(x => x.Level == 0);
                }
                return null;
            }
        }

        public ReadOnlyCollection<IAbilityData> Abilities
        {
            get
            {
                // Each source starts as an empty array, so a missing item or level row adds
                // nothing to the result.
                IAbilityData[] abilities = new IAbilityData[0];
                IAbilityData[] weaponAbilities = new IAbilityData[0];
                IAbilityData[] armorAbilities = new IAbilityData[0];
                IAbilityData[] crystalAbilities = new IAbilityData[0];
                IAbilityData[] trinketAbilities = new IAbilityData[0];
                if(_currentHeroLevelData != null)
                {
                    abilities = _currentHeroLevelData.Abilities.ToArray();
                }
                if (_weapon != null)
                {
                    weaponAbilities = _weapon.Abilities.ToArray();
                }
                if(_armor != null)
                {
                    armorAbilities = _armor.Abilities.ToArray();
                }
                if(_crystal != null)
                {
                    crystalAbilities = _crystal.Abilities.ToArray();
                }
                if(_trinket != null)
                {
                    trinketAbilities = _trinket.Abilities.ToArray();
                }

                // The result lists weapon abilities first, then armor, crystal and trinket
                // abilities, then the abilities of the level row.
                List<IAbilityData> retVal = new List<IAbilityData>();
                retVal.AddRange(weaponAbilities);
                retVal.AddRange(armorAbilities);
                retVal.AddRange(crystalAbilities);
                retVal.AddRange(trinketAbilities);
                retVal.AddRange(abilities);

                // With a crystal but no weapon, the fixed-name attack from the colour-0 path is
                // appended. With a weapon, every ability carrying that exact name is removed,
                // wherever it came from. With neither, the list stays as built.
                if (_weapon == null && _crystal != null)
                {
                    retVal.Add(GetFallbackAttack());
                }
                else if (_weapon != null)
                {
                    retVal.RemoveAll(ability => ability.Name == "重击！");
                }

                return retVal.AsReadOnly();
            }
        }

        /// <summary>
        /// Scans the paths in order for the first colour-0 path whose first level row has any
        /// abilities, and returns that row's ability with the fixed name. First throws if that row
        /// lacks the name, and null is returned when no such path exists.
        /// </summary>
        IAbilityData GetFallbackAttack()
        {
            for(int i = 0; i < _baseHeroData.CrystalPathStats.Count; i++)
            {
                if (_baseHeroData.CrystalPathStats[i].CrystalColor == 0 && _baseHeroData.CrystalPathStats[i].CrystalLevelData.Count > 0
                    && _baseHeroData.CrystalPathStats[i].CrystalLevelData[0].Abilities.Count > 0)
                {
                    return _baseHeroData.CrystalPathStats[i].CrystalLevelData[0].Abilities.First(ability => ability.Name.Equals("重击！"));
                }
            }
            return null;
        }

        public ReadOnlyCollection<ActionDiceFace> DieFaces
        {
            get
            {
                // Starts from the faces of the chosen level row, then adds armor, weapon and
                // trinket faces in that order. The crystal affects the faces only through which
                // level row is chosen.
                List<ActionDiceFace> diceFaces = new List<ActionDiceFace>();
                diceFaces.AddRange(_currentHeroLevelData.DieFaces);
                if (_armor != null)
                {
                    diceFaces.AddRange(_armor.DieFaces);
                }
                if(_weapon != null)
                {
                    diceFaces.AddRange(_weapon.DieFaces);
                }
                if(_trinket != null)
                {
                    diceFaces.AddRange(_trinket.DieFaces);
                }
                return diceFaces.AsReadOnly();
            }
        }

        public IArtificialIntelligenceData HeroAI
        {
            get { return _baseHeroData.ArtificialIntelligenceData; }
        }

        public void SetSpawnHealthAmount(int healthAmount)
        {
            _spawnHealth = healthAmount;
        }

        public void SetToUnlocked()
        {
            _locked = false;
        }

        public void SetToLocked()
        {
            _locked = true;
        }

        public void SetPartyID(PartyID partyID)
        {
            _partyID = partyID;
        }

        /// <summary>
        /// Writes identifiers rather than objects, and empty slots are stored as null. PartyID is
        /// stored as its enum value, which the constructor reads back with GetInt32.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(_baseHeroDataSerializationIdentifier, _baseHeroData.Identifier);
            info.AddValue(_armorItemSerializationIdentifier, _armor == null ? null : _armor.UniqueIdentifier);
            info.AddValue(_crystalItemSerializationIdentifier, _crystal == null ? null : _crystal.UniqueIdentifier);
            info.AddValue(_trinketItemSerializationIdentifier, _trinket == null ? null : _trinket.UniqueIdentifier);
            info.AddValue(_weaponItemSerializationIdentifier, _weapon == null ? null : _weapon.UniqueIdentifier);

            info.AddValue(_spawnHealthSerializationIdentifier, _spawnHealth);
            info.AddValue(_partyIDSerializationIdentifier, _partyID);
            info.AddValue(_playerGivenNameSerializationIdentifier, _playerGivenName);
            info.AddValue(_lockedSerilizationIdentifier, _locked);
        }

        public void SetPlayerGivenName(string playerGivenName)
        {
            _playerGivenName = playerGivenName;
            // Also writes the name into the HeroList entry with the same identifier, which the
            // constructor reads when later instances are built. With no matching entry, only this
            // object changes.
            HeroBaseInformation info = Singleton<HeroList>.Instance.Heroes.FirstOrDefault(hero => hero.UniqueIdentifier.Equals(BaseHeroData.Identifier));
            if (info != null)
            {
                info.AssignPlayerName(_playerGivenName);
            }
        }
    }
}
