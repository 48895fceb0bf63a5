/*
 * Enemy definition asset that adds to the shared unit data. It adds combat stats (health, armor,
 * movement, level), faction, rank, abilities, die faces, AI data, portraits and visuals. The
 * ability and die-face list properties create their lists on first read for editing, while the
 * IEnemyUnitData members return read-only views built from the raw fields. Copy creates a new
 * asset instance carrying the same values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CharacterData.Ability;
using SolroRel;
using SolroRel.Units;
using UnityEngine;
using Unit;
using ReusableScripts.Generic;

namespace CharacterData.Enemy
{
    public class EnemyUnitData : Unit.UnitData, IEnemyUnitData
    {
        #region Member Variables

        [SerializeField]
        private List<AbilityData> _abilities;
        [SerializeField]
        private int _armor;
        [SerializeField]
        private ArtificialIntelligenceData _artificialIntelligence;
        [SerializeField]
        private Sprite _characterCardBackgroundImage;
        [SerializeField]
        private Sprite _characterCardImage;
        [SerializeField]
        private List<ActionDiceFace> _dieFaces;
        [SerializeField]
        private Faction _faction;
        [SerializeField]
        private int _health;
        [SerializeField]
        private int _level;
        [SerializeField]
        private int _movement;
        [SerializeField]
        private CharacterPortraits _portraits;
        [SerializeField]
        private GameObject _prefab;
        [SerializeField]
        private UnitRank _rank;

        #endregion

        #region Member Variables - IEnemyUnitData Explicit Implementation

        /// <summary>
        /// Casts every ability into a new read-only list on each read, so an earlier snapshot does
        /// not show abilities added later.
        /// </summary>
        ReadOnlyCollection<IAbilityData> IEnemyUnitData.Abilities
        {
            get { return _abilities.Select(x => x as IAbilityData).ToList().AsReadOnly(); }
        }
        /// <summary>
        /// Returned as stored; nothing here creates the AI data if it is missing.
        /// </summary>
        IArtificialIntelligenceData IEnemyUnitData.ArtificialIntelligence
        {
            get { return _artificialIntelligence; }
        }
        /// <summary>
        /// Unlike the abilities view, this wraps the live die-face list, so later edits made
        /// through DieFaces show through it.
        /// </summary>
        ReadOnlyCollection<ActionDiceFace> IEnemyUnitData.DieFaces
        {
            get { return _dieFaces.AsReadOnly(); }
        }
        ICharacterPortraits IEnemyUnitData.Portraits
        {
            get { return _portraits; }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Lazily creates the list so abilities can be added even when the asset was saved without
        /// any.
        /// </summary>
        public List<AbilityData> Abilities
        {
            get
            {
                // Need to do this so I can delete in the inspector. The inspector will keep this value in memory, but it will not create a new instance.
                if (_abilities == null)
                {
                    _abilities = new List<AbilityData>();
                }
                return _abilities;
            }
        }
        public int Armor
        {
            get { return _armor; }
            set { _armor = value; }
        }
        /// <summary>
        /// Unlike the hero asset's AI data, this has a setter and no lazy creation, so it stays
        /// null until it is assigned or deserialized.
        /// </summary>
        public ArtificialIntelligenceData ArtificialIntelligence
        {
            get { return _artificialIntelligence; }
            set { _artificialIntelligence = value; }
        }
        public Sprite CharacterCardBackgroundImage
        {
            get { return _characterCardBackgroundImage; }
            set { _characterCardBackgroundImage = value; }
        }
        public Sprite CharacterCardImage
        {
            get { return _characterCardImage; }
            set { _characterCardImage = value; }
        }
        public List<ActionDiceFace> DieFaces
        {
            get
            {
                // Need to do this so I can delete in the inspector. The inspector will keep this value in memory, but it will not create a new instance.
                if (_dieFaces == null)
                {
                    _dieFaces = new List<ActionDiceFace>();
                }
                return _dieFaces;
            }
        }
        public Faction Faction
        {
            get { return _faction; }
            set { _faction = value; }
        }
        public int Health
        {
            get { return _health; }
            set { _health = value; }
        }
        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }
        public int Movement
        {
            get { return _movement; }
            set { _movement = value; }
        }
        /// <summary>
        /// Portraits have no setter and no lazy creation here, so they come only from the
        /// serialized asset.
        /// </summary>
        public CharacterPortraits Portraits
        {
            get { return _portraits; }
        }
        public GameObject Prefab
        {
            get { return _prefab; }
            set { _prefab = value; }
        }
        public UnitRank Rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a new asset instance and copies the fields one by one, including the identifier
        /// and name inherited from UnitData.
        /// </summary>
        public EnemyUnitData Copy()
        {
            EnemyUnitData unitData = ScriptableObject.CreateInstance<EnemyUnitData>();

            // Lists and portraits are assigned by reference, so the copy and its source share
            // them: adding an ability to one also shows up on the other.
            unitData._abilities = _abilities;
            unitData._armor = _armor;
            unitData._artificialIntelligence = _artificialIntelligence;
            unitData._characterCardBackgroundImage = _characterCardBackgroundImage;
            unitData._characterCardImage = _characterCardImage;
            unitData._dieFaces = _dieFaces;
            unitData._faction = _faction;
            unitData._health = _health;
            // _identifier and _name are protected fields of UnitData, which is why they can be set
            // here directly.
            unitData._identifier = _identifier;
            unitData._level = _level;
            unitData._movement = _movement;
            unitData._name = _name;
            unitData._portraits = _portraits;
            unitData._prefab = _prefab;
            unitData._rank = _rank;

            return unitData;
        }

        #endregion
    }

}
