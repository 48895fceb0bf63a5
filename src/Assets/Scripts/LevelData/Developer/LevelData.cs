namespace LevelData
{
    using EditorData;
    using SolroRel.DungeonSystem.TileSetup;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using UnityEngine;

    [Serializable]
    public class LevelData : ScriptableObject, IDataItem, ILevelData
    {
        /// <summary>
        /// Unity stores these private fields in the asset by name, so renaming one loses its saved
        /// value in existing assets.
        /// </summary>
        [SerializeField] LevelLocation _levelLocation;
        [SerializeField] List<TileDataAsset> _levelTilData;
        [SerializeField] int _maximumHeroes = 1;
        [SerializeField] int _minimumHeroes;
        [SerializeField] string _questName;
        [SerializeField] string _questSummary;
        [SerializeField] QuestType _questType;
        [SerializeField] string _referenceName;
        [SerializeField] string _uniqueIdentifier;
        [SerializeField] List<LevelData> _unlockRestrictions;

        ReadOnlyCollection<LevelData> ILevelData.UnlockRestrictions
        {
            get { return _unlockRestrictions.AsReadOnly(); }
        }

        /// <summary>
        /// Contains specific location information so the proper nodes are selected and unlocked when a quest is completed.
        /// </summary>
        public LevelLocation LevelLocation
        {
            get
            {
                return _levelLocation;
            }

            set
            {
                _levelLocation = value;
            }
        }

        /// <summary>
        /// Contains the level title, the tile map that is used, and a list of spawns.
        /// </summary>
        public List<TileDataAsset> LevelTileData
        {
            get
            {
                // Lazily creating the list means callers never get null, even from an asset saved
                // with a null list or after the setter is given null.
                return _levelTilData ?? (_levelTilData = new List<TileDataAsset>());
            }

            set
            {
                _levelTilData = value;
            }
        }

        /// <summary>
        /// Contains the maximum number of heroes that are allowed to enter this mission.
        /// </summary>
        public int MaximumHeroes
        {
            get
            {
                return _maximumHeroes;
            }

            set
            {
                _maximumHeroes = value;
            }
        }

        /// <summary>
        /// Contains the minimum number of heroes needed to enter this mission.
        /// </summary>
        public int MinimumHeroes
        {
            get
            {
                return _minimumHeroes;
            }

            set
            {
                _minimumHeroes = value;
            }
        }

        /// <summary>
        /// Name and QuestName share _questName, so setting either one changes both.
        /// </summary>
        public string Name
        {
            get
            {
                return _questName;
            }

            set
            {
                _questName = value;
            }
        }

        /// <summary>
        /// Contains the name that should be shown in the level select. It is just a simple string so it could hold multiple missions on the same tile.
        /// </summary>
        public string QuestName
        {
            get
            {
                return _questName;
            }

            set
            {
                _questName = value;
            }
        }

        /// <summary>
        /// Contains the short summary of the mission.
        /// </summary>
        public string QuestSummary
        {
            get
            {
                return _questSummary;
            }

            set
            {
                _questSummary = value;
            }
        }

        public QuestType QuestType
        {
            get
            {
                return _questType;
            }

            set
            {
                _questType = value;
            }
        }

        public string ReferenceName
        {
            get
            {
                return _referenceName;
            }

            set
            {
                _referenceName = value;
            }
        }

        public string UniqueIdentifier
        {
            get
            {
                return _uniqueIdentifier;
            }

            set
            {
                _uniqueIdentifier = value;
            }
        }

        /// <summary>
        /// A list of all levels that that need to be completed first before unlocking this level. Leave empty if there are no restrictions.
        /// </summary>
        public List<LevelData> UnlockRestrictions
        {
            get
            {
                // There is no setter, so callers change restrictions by editing this list in
                // place.
                return _unlockRestrictions ?? (_unlockRestrictions = new List<LevelData>());
            }
        }

        public IDataItem Copy()
        {
            // CreateInstance gives a new in-memory object that is not saved as an asset.
            LevelData copy = CreateInstance<LevelData>();

            copy._levelLocation = _levelLocation;
            // Reading through the properties turns null lists into empty ones, including on the
            // source object. The copy gets new lists, so adding or removing entries on it leaves
            // the original alone. The TileDataAsset and LevelData entries themselves are shared,
            // not duplicated.
            copy._levelTilData = new List<TileDataAsset>(LevelTileData);
            copy._maximumHeroes = _maximumHeroes;
            copy._minimumHeroes = _minimumHeroes;
            copy._questName = _questName;
            copy._questSummary = _questSummary;
            copy._questType = _questType;
            copy._referenceName = _referenceName;
            copy._unlockRestrictions = new List<LevelData>(UnlockRestrictions);

            return copy;
        }
    }
}
