/*
 * Holds Inspector-set data for demo levels. CustomHeroInformation bundles one hero's unit data
 * with one armor, crystal, trinket and weapon item. DemoLevelData pairs a level asset and a
 * preview sprite with a list of such heroes. Both types expose their serialized fields through
 * getters, and only LevelImage can also be set.
 */
using CharacterData.Hero;
using Loot.Armor;
using Loot.Crystal;
using Loot.Trinket;
using Loot.Weapon;
using SolroRel.DungeonSystem;
using SolroRel.DungeonSystem.TileSetup;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace MainMenu.DemoLevels
{
    [System.Serializable]
    public class CustomHeroInformation
    {
        [SerializeField]
        private ArmorItemData _armorItem;
        [SerializeField]
        private CrystalItemData _crystalItem;
        [SerializeField]
        private HeroUnitData _heroUnitData;
        [SerializeField]
        private TrinketItemData _trinketItem;
        [SerializeField]
        private WeaponItemData _weaponItem;

        public ArmorItemData ArmorItem
        {
            get
            {
                return _armorItem;
            }
        }

        public CrystalItemData CrystalItem
        {
            get
            {
                return _crystalItem;
            }
        }

        public HeroUnitData HeroUnitdata
        {
            get
            {
                return _heroUnitData;
            }
        }

        public TrinketItemData TrinketItem
        {
            get
            {
                return _trinketItem;
            }
        }

        public WeaponItemData WeaponItem
        {
            get
            {
                return _weaponItem;
            }
        }
    }

    /// <summary>
    /// Because this is a struct, assigning LevelImage on a copy, such as one read from a list or a
    /// property, leaves the stored value unchanged.
    /// </summary>
    [System.Serializable]
    public struct DemoLevelData
    {
        [SerializeField]
        private Sprite _levelImage;
        [SerializeField]
        private LevelData.LevelData _levelData;
        [SerializeField]
        private List<CustomHeroInformation> _heroes;

        public LevelData.LevelData LevelToLoad
        {
            get
            {
                return _levelData;
            }
        }

        public TileDataAsset TileToLoad
        {
            get
            {
                // Uses the first tile data entry of the level, so the level must have at least
                // one.
                return _levelData.LevelTileData[0];
            }
        }

        public ReadOnlyCollection<CustomHeroInformation> Heroes
        {
            get
            {
                // The wrapper reflects the live list, but callers cannot add or remove heroes
                // through it.
                return _heroes.AsReadOnly();
            }
        }

        public Sprite LevelImage
        {
            get
            {
                return _levelImage;
            }
            set
            {
                _levelImage = value;
            }
        }

        public string LevelTitle
        {
            get
            {
                // The title shown for a demo level is its quest name.
                return _levelData.QuestName;
            }
        }
    }
}
