/*
 * Stores a tile's configuration as a Unity asset, with inspector-edited serialized fields exposed
 * through the ITileData getters. SetData copies another ITileData's values into the fields, and
 * ToTileData builds a TileData from them. GridData and EncounterData return clones, so callers
 * reading through the interface cannot change the asset's stored grid or encounter. The other
 * getters return the stored references directly.
 */
using ItemPack;
using SolroRel.Adventures;
using SolroRel.GridSystem;
using SolroRel.SFX;
using UnityEngine;

namespace SolroRel.DungeonSystem.TileSetup
{
    [System.Serializable]
    public class TileDataAsset : ScriptableObject, ITileData
    {



        [SerializeField]
        private Sprite _loadingScreenImage;
        [SerializeField]
        private Sprite _victoryImage;
        [SerializeField]
        private Sprite _defeatImage;

        [SerializeField]
        protected TileSet tileSet = TileSet.None;
        [SerializeField]
        protected bool random = false;

        [SerializeField]
        private ItemPack.ItemPack _itemPack;

        [SerializeField]
        private EncounterMusicData _encounterMusicData;

        [SerializeField]
        protected string tileName = "Tile Name";
        [SerializeField]
        protected string description = "Tile Data Description";
        [SerializeField]
        protected DungeonType dungeonType = DungeonType.Random;
        /// <summary>
        /// By default every party is accepted.
        /// </summary>
        [SerializeField]
        private PartyID[] _acceptedParties = new[] { PartyID.All };
        [SerializeField]
        protected string sceneName = "None";
        [SerializeField]
        protected SquaresGridData gridData = SquaresGridData.Default;
        /// <summary>
        /// The default grid colour is white at 10% opacity.
        /// </summary>
        [SerializeField]
        private Color _gridColor = new Color(1, 1, 1, 0.1f);
        [SerializeField]
        protected EncounterData encounterData = new EncounterData();


        public string TileName
        {
            get
            {
                return tileName;
            }
        }
        public string TileDescription
        {
            get
            {
                return description;
            }
        }

        public Sprite LoadingScreenImage
        {
            get
            {
                return _loadingScreenImage;
            }
        }

        public Sprite VictoryImage
        {
            get
            {
                return _victoryImage;
            }
        }

        public Sprite DefeatImage
        {
            get
            {
                return _defeatImage;
            }
        }

        public DungeonType DungeonType
        {
            get
            {
                return dungeonType;
            }
        }
        public TileSet TileSet
        {
            get
            {
                return tileSet;
            }
        }
        public bool IsRandom
        {
            get
            {
                return random;
            }
        }
        public PartyID[] AcceptedParties
        {
            // The array itself is returned, so changing its elements changes the asset.
            get { return _acceptedParties; }
        }
        public ItemPack.ItemPack ItemPack
        {
            get { return _itemPack; }
        }
        public string SceneName
        {
            get
            {
                return sceneName;
            }
        }

        public EncounterMusicData EncounterMusicData
        {
            get { return _encounterMusicData; }
        }

        public SquaresGridData GridData
        {
            // A null field yields null instead of a clone.
            get { return gridData != null ? gridData.Clone : null; }
        }

        public Color GridColor
        {
            get { return _gridColor; }
        }

        public EncounterData EncounterData
        {
            get { return encounterData != null ? encounterData.Clone : null; }
        }


        /// <summary>
        /// The grid and encounter values are taken from the source's getters, so they are clones
        /// when the source is another TileDataAsset. Encounter music and grid colour are not part
        /// of this copy and keep their current values.
        /// </summary>
        public void SetData(ITileData tileData)
        {
            dungeonType = tileData.DungeonType;
            description = tileData.TileDescription;
            _loadingScreenImage = tileData.LoadingScreenImage;
            _victoryImage = tileData.VictoryImage;
            _defeatImage = tileData.DefeatImage;
            tileSet = tileData.TileSet;
            tileName = tileData.TileName;
            random = tileData.IsRandom;
            _acceptedParties = tileData.AcceptedParties;
            _itemPack = tileData.ItemPack;
            sceneName = tileData.SceneName;
            gridData = tileData.GridData;
            encounterData = tileData.EncounterData;
        }
        public TileData ToTileData()
        {
            // The stored gridData and encounterData references are passed as they are, not the
            // clones that the properties return. Music data and grid colour are not passed.
            return new TileData(
                tileName, 
                description, 
                _loadingScreenImage,
                _victoryImage,
                _defeatImage,
                dungeonType, 
                tileSet, 
                random, 
                _acceptedParties,
                _itemPack,
                sceneName, 
                gridData, 
                encounterData);
        }
    }
}
