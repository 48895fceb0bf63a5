/*
 * Describes one dungeon tile or encounter: its name and text, its loading, victory and defeat
 * images, dungeon type, tile set, accepted parties, item pack, scene name, grid data and encounter
 * data. Instances come from the full constructor, from the name-only constructor, or from Load,
 * which finds a TileDataAsset in Resources and converts it with ToTileData. All state is read-only
 * from outside. GridData and EncounterData return the stored object's Clone rather than the field
 * itself. No constructor assigns the victory, defeat and unlock messages, the music data or the
 * grid colour, so they keep their field defaults.
 */
using UnityEngine;
using SolroRel.Adventures;
using System.Linq;
using ItemPack;
using SolroRel.GridSystem;
using SolroRel.DungeonSystem.TileSetup;
using SolroRel.SFX;


namespace SolroRel.DungeonSystem
{
	public class TileData : ITileData
	{
        protected string tileName = "Tile Name";
        protected string tileDescription = "Tile Data Description";

        private Sprite _loadingScreenImage;
        private Sprite _victoryImage;
        private Sprite _defeatImage;

        private string _victoryMessage = "Victory";
        private string _defeatMessage = "Defeat";
        private string _victoryUnlockMessage = string.Empty;

        protected DungeonType dungeonType = DungeonType.Random;
        protected TileSet tileSet;
        protected bool random;

        /// <summary>
        /// By default every party is accepted; the full constructor replaces this.
        /// </summary>
        private PartyID[] _acceptedParties = new PartyID[] { PartyID.All };

        private ItemPack.ItemPack _itemPack;

        protected string sceneName = "None";
        private EncounterMusicData _encounterMusicData;

        protected SquaresGridData gridData = SquaresGridData.Default;
        /// <summary>
        /// White at 10% alpha.
        /// </summary>
        private Color _gridColor = new Color(1f, 1f, 1f, 0.1f);

        protected EncounterData encounterData = new EncounterData();

        public TileData(string tileName,
                        string tileDescription,
                        Sprite loadingScreenImage,
                        Sprite victoryImage,
                        Sprite defeatImage,
                        DungeonType dungeonType,
                        TileSet tileSet,
                        bool random,
                        PartyID[] acceptedParties,
                        ItemPack.ItemPack itemPack,
                        string sceneName,
                        SquaresGridData gridData,
                        EncounterData encounterData)
        {
            this.tileName = tileName;
            this.tileDescription = tileDescription;
            _loadingScreenImage = loadingScreenImage;
            _victoryImage = victoryImage;
            _defeatImage = defeatImage;
            this.dungeonType = dungeonType;
            this.tileSet = tileSet;
            this.random = random;
            // ToArray makes a copy, so later edits to the caller's array don't change this tile. A
            // null array makes ToArray throw.
            _acceptedParties = acceptedParties.ToArray();
            _itemPack = itemPack;
            this.sceneName = sceneName;
            this.gridData = gridData;
            this.encounterData = encounterData;
        }

        /// <summary>
        /// Every field other than the name keeps its default: placeholder description, Random
        /// dungeon type, all parties, default grid data and a new EncounterData.
        /// </summary>
        public TileData(string tileName)
        {
            this.tileName = tileName;
        }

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
                return tileDescription;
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

        public string VictoryMessage
        {
            get
            {
                return _victoryMessage;
            }
        }

        public string DefeatMessage
        {
            get
            {
                return _defeatMessage;
            }
        }

        public string VictoryUnlockMessage
        {
            get
            {
                return _victoryUnlockMessage;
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
            get
            {
                return _acceptedParties;
            }
        }

        public ItemPack.ItemPack ItemPack
        {
            get
            {
                return _itemPack;
            }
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
            get
            {
                return _encounterMusicData;
            }
        }

        public SquaresGridData GridData
        {
            get
            {
                // A null grid stays null. Otherwise the caller gets the Clone, not the stored
                // instance.
                return gridData != null ? gridData.Clone : null;
            }
        }

        public Color GridColor
        {
            get
            {
                return _gridColor;
            }
        }

        public EncounterData EncounterData
        {
            get
            {
                // Same pattern as GridData: null passes through, and otherwise the Clone is
                // returned.
                return encounterData != null ? encounterData.Clone : null;
            }
        }

        /// <summary>
        /// For example, "Forest" becomes the path "Tile Data Assets/Forest", looked up under a
        /// Resources folder.
        /// </summary>
        public static TileData Load(string tileName)
        {
            string filePath = string.Format("Tile Data Assets/{0}", tileName);

            // The as-cast gives null when the asset at that path is not a TileDataAsset, so that
            // case is treated the same as a missing asset.
            TileDataAsset tileData = Resources.Load(filePath, typeof(TileDataAsset)) as TileDataAsset;

            if (tileData != null)
            {
                Debug.Log(string.Format("TileData.Load found {0}! Loading...", tileName));
                return tileData.ToTileData();
            }
            else
            {
                // On failure the error is logged and null is returned, so callers must check for
                // null.
                Debug.LogError(string.Format("TileData.Load ERROR! Could not find tile data asset with name {0}", tileName));
            }

            return null;
        }
    }
}
