/*
 * Hero definition asset that adds to the shared unit data. It adds presentation data (card and
 * selection sprites, portraits, prefab, actor data), combat settings (armor class, weapon type,
 * usable crystal colours) and a list of crystal paths. Public properties expose the concrete types
 * for editing and create some nested objects on first read, while the IHeroData members return
 * interface views of the raw fields. The identifier and name are inherited from UnitData, and
 * HeroRegistry matches heroes by that identifier.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EditorData;
using SolroRel;
using SolroRel.ItemSystems.Equipment;
using SolroRel.Story;
using SolroRel.Units;
using UnityEngine;
using UnityEngine.Serialization;
using Unit;

namespace CharacterData.Hero
{
    [Serializable]
    public class HeroUnitData : Unit.UnitData, IHeroData
    {
        #region Member Variables

        [SerializeField]
        private ActorData _actorData;
        /// <summary>
        /// Armor class and weapon type have field defaults (Light and Axe) that apply to a newly
        /// created asset until they are changed.
        /// </summary>
        [SerializeField]
        private ArmorClass _armorClass = ArmorClass.Light;
        [SerializeField]
        private ArtificialIntelligenceData _artificialIntelligence;
        [SerializeField]
        private Sprite _characterCardImage;
        /// <summary>
        /// FormerlySerializedAs lets sprites saved under the old field name still load into this
        /// field.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("_characterCardBackgroundImage")]
        private Sprite _characterHeroSelectionImage;
        [SerializeField]
        private GameObject _characterPrefab;
        [SerializeField]
        private List<CrystalPathData> _crystalPathStats;
        [SerializeField]
        private string _defaultName;
        [SerializeField]
        private string _editorName;
        [SerializeField]
        private bool _isNpc;
        [SerializeField]
        private bool _isReleaseHero;
        [SerializeField]
        private CharacterPortraits _portraits;
        [SerializeField]
        private CrystalColor _usableCrystalColors;
        [SerializeField]
        private WeaponType _weaponType = WeaponType.Axe;

        #endregion

        #region Member Variables - IHeroData Explicit Implementation

        /// <summary>
        /// The interface getters return the raw fields without the lazy creation done by the public
        /// properties, so on an asset whose properties were never read they can return null.
        /// </summary>
        IArtificialIntelligenceData IHeroData.ArtificialIntelligenceData
        {
            get { return _artificialIntelligence; }
        }
        ReadOnlyCollection<ICrystalPathData> IHeroData.CrystalPathStats
        {
            // Casts every path into a new list on each read, so the read-only result does not
            // reflect later edits made through CrystalPathStats.
            get { return _crystalPathStats.Cast<ICrystalPathData>().ToList().AsReadOnly(); }
        }
        ICharacterPortraits IHeroData.Portraits
        {
            get { return _portraits; }
        }

        #endregion

        #region Public Properties

        public ActorData ActorData
        {
            get { return _actorData; }
            set { _actorData = value; }
        }
        public ArmorClass ArmorClass
        {
            get { return _armorClass; }
            set { _armorClass = value; }
        }
        /// <summary>
        /// Creates the AI data on first read; there is no setter, so the object is only edited in
        /// place.
        /// </summary>
        public ArtificialIntelligenceData ArtificialIntelligenceData
        {
            get
            {
                if (_artificialIntelligence == null)
                {
                    _artificialIntelligence = new ArtificialIntelligenceData();
                }
                return _artificialIntelligence;
            }
        }
        public Sprite CharacterCardImage
        {
            get { return _characterCardImage; }
            set { _characterCardImage = value; }
        }
        public Sprite CharacterHeroSelectionImage
        {
            get
            {
                return _characterHeroSelectionImage;
            }
            set
            {
                _characterHeroSelectionImage = value;
            }
        }
        public GameObject CharacterPrefab
        {
            get { return _characterPrefab; }
            set { _characterPrefab = value; }
        }
        /// <summary>
        /// Lazily creates the list, so paths can be added through this property even when the asset
        /// was saved without any.
        /// </summary>
        public List<CrystalPathData> CrystalPathStats
        {
            get
            {
                // Need to do this so I can delete in the inspector. The inspector will keep this value in memory, but it will not create a new instance.
                if (_crystalPathStats == null)
                {
                    _crystalPathStats = new List<CrystalPathData>();
                }
                return _crystalPathStats;
            }
        }
        public string DefaultName
        {
            get { return _defaultName; }
            set { _defaultName = value; }
        }
        public string EditorName
        {
            get { return _editorName; }
            set { _editorName = value; }
        }
        public bool IsNpc
        {
            get { return _isNpc; }
            set { _isNpc = value; }
        }
        public bool IsReleaseHero
        {
            get { return _isReleaseHero; }
            set { _isReleaseHero = value; }
        }
        /// <summary>
        /// Creates an empty portrait set on first read; unlike the AI data, it can also be replaced
        /// through the setter.
        /// </summary>
        public CharacterPortraits Portraits
        {
            get
            {
                if (_portraits == null)
                {
                    _portraits = new CharacterPortraits();
                }
                return _portraits;
            }
            set { _portraits = value; }
        }
        public CrystalColor UsableCrystalColors
        {
            get { return _usableCrystalColors; }
            set { _usableCrystalColors = value; }
        }
        public WeaponType WeaponType
        {
            get { return _weaponType; }
            set { _weaponType = value; }
        }

        #endregion
    }

}
