/*
 * Holds the starting-game setup as a Unity asset: the first level, the difficulty, the starting
 * consumables and the starting heroes, all set in the Inspector. StartGameData fetches the asset
 * named "Beginning Game" from a Resources folder. The list getters hand out read-only wrappers, so
 * callers can read the entries but cannot add or remove them.
 */
namespace BeginningGame
{
    using LevelData;
    using Loot.Consumables;
    using SolroRel.Adventures;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using UnityEngine;
    using DifficultySetting;

    public class BeginningGame : ScriptableObject
    {
        [SerializeField] LevelData _beginningLevel;
        [SerializeField] Difficulty _difficulty;

        [SerializeField] List<ConsumableItemData> _consumables = new List<ConsumableItemData>();
        [SerializeField] List<GameHeroData> _heroes = new List<GameHeroData>();

        /// <summary>
        /// This contains information on what level the game should first start on. This will most likely just be the tutorial to start.
        /// </summary>
        public LevelData BeginningLevel
        {
            get { return _beginningLevel; }
        }

        public ReadOnlyCollection<ConsumableItemData> Consumables
        {
            get { return _consumables.AsReadOnly(); }
        }

        public Difficulty Difficulty
        {
            get
            {
                return _difficulty;
            }
        }

        public ReadOnlyCollection<GameHeroData> Heroes
        {
            get { return _heroes.AsReadOnly(); }
        }

        /// <summary>
        /// Each access does a fresh Resources.Load by asset name. It returns null when no
        /// BeginningGame asset with that name sits in a Resources folder.
        /// </summary>
        public static BeginningGame StartGameData
        {
            get
            {
                return Resources.Load<BeginningGame>("Beginning Game");
            }
        }
    }
}
