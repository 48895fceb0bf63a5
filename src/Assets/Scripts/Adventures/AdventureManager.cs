using System;
using System.Collections.Generic;
using System.Linq;
using Analytics;
using CharacterData.Hero;
using DataStorage;
using DataStorage.Heroes;
using DataStorage.Inventory;
using DifficultySetting;
using SolroRel.DungeonSystem;
using LevelData;
using Loot;
using Loot.Armor;
using Loot.Consumables;
using Loot.Crystal;
using Loot.Trinket;
using Loot.Weapon;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using SolroRel.SceneTransitions;
using SolroRel.TileObjectives;
using UnityEngine;
using ConsumableItemData = Loot.Consumables.ConsumableItemData;

namespace SolroRel.Adventures
{
    /// <summary>
    /// Monitors and controls flow of gameplay; passes information between scenes
    /// </summary>
    public class AdventureManager : PersistentSingletonMonoBehaviour<AdventureManager>, ILoadable, ISaveable
    {
        private const string _fileName = "AdventureManager.dat";
        
        [SerializeField] private LevelData.LevelData _levelData;
        private ITileData _currentTileData
        {
            get
            {
                // Returns null when there is no level or the index is outside the tile list.
                // Callers that read SceneName straight from it depend on the index being in range.
                return _levelData != null && _completionIndex >= 0 && _completionIndex < _levelData.LevelTileData.Count ? _levelData.LevelTileData[_completionIndex] : null;
            }
        }

        public ILevelData CurrentLevelData
        {
            get { return _levelData; }
        }
        
        [SerializeField] private int _completionIndex;
        public int CompletionIndex { get { return _completionIndex; } }
        
        public ITileData CurrentTileData{ get { return _currentTileData; } }
        
        private bool _encounterIsCompleted = false;
        public bool EncounterIsCompleted { get { return _encounterIsCompleted; } }
        
        private bool _questIsCompleted = false;
        public bool QuestIsCompleted { get { return _questIsCompleted; } }
        
        [SerializeField] private DifficultySetting.Difficulty _difficultySetting;
        public DifficultySetting.Difficulty DifficultySetting { get { return _difficultySetting; } }

        [SerializeField] private List<GameHeroData> _startingHeroes = new List<GameHeroData>();
        [SerializeField] private List<GameHeroData> _addedHeroes = new List<GameHeroData>();
        /// <summary>
        /// Builds a new list on every call. Changing the returned list does not affect the party,
        /// but the hero objects are shared.
        /// </summary>
        public List<GameHeroData> AllHeroes
        {
            get
            {
                List<GameHeroData> allHeroData = new List<GameHeroData>();
                if (_startingHeroes != null)
                    allHeroData.AddRange(_startingHeroes);

                if (_addedHeroes != null)
                    allHeroData.AddRange(_addedHeroes);

                return allHeroData;
            }
        }
        
        [SerializeField] private List<ConsumableItemData> _startingConsumables = new List<ConsumableItemData>();
        [SerializeField] private List<ConsumableItemData> _usedConsumables = new List<ConsumableItemData>();
        [SerializeField] private List<LootItemData> _lootDropped = new List<LootItemData>();
        [SerializeField] private Loot.Backpack.BackpackItemData _backpack;
        public Loot.Backpack.BackpackItemData Backpack { get { return _backpack; } }

        /// <summary>
        /// Sets the Adventure Manager's initial properties.
        /// </summary>
        /// <param name="levelData">The level's data.</param>
        /// <param name="heroes">The starting heroes.</param>
        /// <param name="difficulty">The difficulty setting.</param>
        public void BeginNewAdventure(LevelData.LevelData levelData, List<GameHeroData> heroes, Difficulty difficulty,
            Loot.Backpack.BackpackItemData backpack = null, List<KeyValuePair<ConsumableItemData, int>> startingConsumables = null)
        {
            // Both checks must pass, or the call only logs and leaves the current state unchanged.
            if (levelData == null || heroes.Count == 0)
            {
                Debug.LogWarning("Warning! Attempted to Begin New Adventure with null level data or no heroes!");
                return;
            }
            
            // Clearing must run before the assignments below, because it resets the level data and
            // the hero lists.
            ClearAllProperties();

            _levelData = levelData;
            // The caller's list is stored as is, not copied, so the caller and this manager share
            // later changes to it.
            _startingHeroes = heroes;
            _backpack = backpack;

            if (startingConsumables != null)
            {
                foreach (var item in startingConsumables)
                {
                    // Each pair is expanded into one list entry per unit, so the count is how many
                    // copies appear. A count of 0 or less adds nothing.
                    for (int i = 0; i < item.Value; i++)
                    {
                        _startingConsumables.Add(item.Key);
                    }
                }
            }
            
            _difficultySetting = difficulty;

            Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveAutoSave();
        }


        [System.Serializable]
        private class AdventureSaveData
        {
            public string LevelDataID;
            public int CompletionIndex;
            public string DifficultySetting;
            public List<GameHeroData> Heroes = new List<GameHeroData>();
            public List<GameHeroData> AddedHeroes = new List<GameHeroData>();
            public List<string> StartingConsumableIds = new List<string>();
            public List<string> UsedConsumables = new List<string>();
            public List<string> LootDropped = new List<string>();
        }

        /// <summary>
        /// Loads the information saved in the AdventureManager.dat, setting all properties from saved data.
        /// </summary>
        /// <param name="folderLocation">The string path to the saveslot with the AdventureManager.dat file.</param>
        public void Load(string folderLocation)
        {
            string fileName = GetFileLocation(folderLocation);
            
            if (!System.IO.File.Exists(fileName))
            {
                Debug.LogError("There was no file to load for the adventure manager.");
            }
            else
            {
                using (System.IO.FileStream fileStream = System.IO.File.Open(fileName, System.IO.FileMode.Open))
                {
                    fileStream.Seek(0, System.IO.SeekOrigin.Begin);
                    
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // The custom binder is used on load only. Save serializes with the default
                    // binder.
                    binaryFormatter.Binder = new DataStorage.SaveFileBinder();
                    var adventureData = (AdventureSaveData)binaryFormatter.Deserialize(fileStream);

                    // A save with no level id or no heroes is logged and ignored, and the current
                    // state is left untouched.
                    if (adventureData.LevelDataID == null || adventureData.Heroes.Count == 0)
                    {
                        Debug.LogWarning("There was unexpected data in the adventure save information.");
                    }
                    else
                    {
                        _levelData = Singleton<LevelData.LevelDataRegistry>.Instance.GetLevelData(adventureData.LevelDataID) as LevelData.LevelData;
                        _completionIndex = adventureData.CompletionIndex;
                        // First throws if no registered difficulty has the saved name. Save writes
                        // "Normal" when no difficulty was set.
                        _difficultySetting = Singleton<DifficultySetting.DifficultySettingsRegistry>.Instance.Difficulties.First(x => { return x.Name.Equals(adventureData.DifficultySetting); });
                        
                        _startingHeroes = new List<GameHeroData>(adventureData.Heroes);
                        _addedHeroes = new List<GameHeroData>(adventureData.AddedHeroes);

                        _startingConsumables = new List<ConsumableItemData>();
                        foreach (string id in adventureData.StartingConsumableIds)
                        {
                            // The explicit cast throws if the identifier resolves to a loot item
                            // that is not a consumable.
                            _startingConsumables.Add((ConsumableItemData)Singleton<LootAccess>.Instance.GetLootItemFromIdentifier(id));
                        }

                        _usedConsumables = new List<ConsumableItemData>();
                        foreach (string id in adventureData.UsedConsumables)
                        {
                            _usedConsumables.Add((ConsumableItemData) Singleton<LootAccess>.Instance.GetLootItemFromIdentifier(id));
                        }

                        _lootDropped = new List<LootItemData>();
                        foreach (string id in adventureData.LootDropped)
                        {
                            _lootDropped.Add(Singleton<LootAccess>.Instance.GetLootItemFromIdentifier(id));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Continues the adventure onto the next encounter.
        /// </summary>
        public void ContinueToNextEncounter()
        {
            IterateCompletionIndex();
            
            Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveAutoSave();
            
            SceneTransition.LoadGameScene(_currentTileData.SceneName);
        }

        /// <summary>
        /// Continues back to the Guild Hall at the end of a completed quest,
        /// saves data pertaining to Consumables, Weapons, Armor, etc,
        /// and clears the current level.
        /// </summary>
        public void ContinueToGuildhall()
        {
            // Only a completed quest moves loot, used consumables and heroes into persistent
            // storage. Any other return throws the adventure away without transferring anything.
            if (QuestIsCompleted)
            {
                SaveGame(true);
            }
            else
            {
                ClearAndDestroy();
            }

            SceneTransition.Load(false, "Guild Hall");
        }

        /// <summary>
        /// Reloads the previous encounter.
        /// </summary>
        public void ReplayLastEncounter()
        {
            GARRALIAAnalytics.TileReplayAnalyticEvent(_levelData.Name, _difficultySetting.DisplayName, _completionIndex);
                
            // This reloads the autosave, which ContinueToNextEncounter writes after advancing the
            // index, so play restarts at the start of the current tile.
            Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveSlots.First(saveSlot => saveSlot.IsAutoSave).Load();
            MoveToNextScene();
        }

        /// <summary>
        /// Restarts the quest, resetting values to their starting state at the beginning of the quest.
        /// </summary>
        public void RestartQuest()
        {
            GARRALIAAnalytics.QuestReplayAnalyticsEvent(_levelData.Name, _difficultySetting.DisplayName, _completionIndex);
            ResetToInitialState();
            
            SceneTransition.LoadGameScene(_currentTileData.SceneName);
        }

        public void RetreatToGuildhall()
        {
            GARRALIAAnalytics.LevelRetreatAnalyticsEvent(_levelData.Name, _difficultySetting.DisplayName, _completionIndex);
            // Unity defers Destroy to the end of the frame, so the autosave and the scene load
            // below still run on this object.
            ClearAndDestroy();
            
            Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveAutoSave(false);
            
            SceneTransition.Load(false, "Guild Hall");
        }

        /// <summary>
        /// Clears and destroys the AdventureManager, then loads the main menu scene.
        /// </summary>
        public void ExitToMainMenu()
        {
            ClearAndDestroy();

            SceneTransition.Load(false, "Main Menu");
        }

        /// <summary>
        /// Sets the encounter and quest completion properties to true.
        /// </summary>
        public void TileCompleted()
        {
            Debug.Log(string.Format("<color=orange>Current Tile Was Completed</color>"));
            
            _encounterIsCompleted = true;
            // Runs on every tile completion, so downed heroes get health back before the next
            // tile.
            HandleWoundedHeroes();
                
            // The last tile is Count - 1. Reaching it marks the quest done and copies each hero's
            // lock state to the persistent hero list.
            if (_completionIndex >= _levelData.LevelTileData.Count - 1)
            {
                GARRALIAAnalytics.LevelCompletedAnalyticEvent(_levelData.Name, _difficultySetting.DisplayName);
                
                _questIsCompleted = true;
                Debug.Log(string.Format("<color=yellow>Quest Was Completed - {0}</color>", _questIsCompleted));
                
                ApplyLockedStatusToMetaHeroes();
            }
            else
            {
                GARRALIAAnalytics.TileCompleteAnalyticEvent(_levelData.Name, _difficultySetting.DisplayName, _completionIndex);
            }
        }

        #region Level Info
        /// <summary>
        /// Iterates the current completion index, upwards.
        /// </summary>
        private void IterateCompletionIndex()
        {
            // Clearing the flag keeps Save from adding one to the index again for the new tile.
            _completionIndex++;
            _encounterIsCompleted = false;
            
            Debug.Log(string.Format("<color=yellow>IterateCompletionIndex - {0} of max {1}</color>", _completionIndex, (_levelData.LevelTileData.Count - 1)));
        }

        private void MoveToNextScene()
        {
            if (QuestIsCompleted)
            {
                SaveGame(true);
                SceneTransition.Load(false, "Guild Hall");
            }
            else
            {
                SceneTransition.LoadGameScene(_currentTileData.SceneName);
            }
        }

        private void ClearLevelProperties()
        {
            _levelData = null;
            _completionIndex = 0;
            _encounterIsCompleted = false;
            _questIsCompleted = false;
        }
        #endregion

        #region Heroes Info
        public void AddHeroToParty(GameHeroData incomingHeroData)
        {
            if (incomingHeroData == null)
                return;

            // Checking for a NPC or anything else that got here by accident, don't add duplicate heroes.
            bool isAlreadyInParty = _startingHeroes.Any(hero => incomingHeroData.BaseHeroData.Identifier.Equals(hero.BaseHeroData.Identifier))
                || _addedHeroes.Any(hero => incomingHeroData.BaseHeroData.Identifier.Equals(hero.BaseHeroData.Identifier));

            if (isAlreadyInParty) return;
            
            _addedHeroes.Add(incomingHeroData);
        }

        private void HandleWoundedHeroes()
        {
            foreach (GameHeroData hero in AllHeroes)
            {
                // Only 0 counts as wounded. ResetStartingHeroes uses -1, which this check leaves
                // alone.
                if (hero.SpawnHealth == 0)
                {
                    // A hero at exactly 0 spawn health comes back with a share of max health,
                    // rounded up and kept within 1..MaxHealth. With MaxHealth 25 and a recovery
                    // amount of 0.3, 7.5 rounds up to 8. With an amount of 0 the clamp still gives
                    // 1.
                    int newHealthValue = Mathf.Clamp(Mathf.CeilToInt(hero.MaxHealth * _difficultySetting.DeathRecoveryAmount), 1, hero.MaxHealth);
                    hero.SetSpawnHealthAmount(newHealthValue);
                }
            }
        }

        /// <summary>
        /// Returns a list of heroes for the party.
        /// </summary>
        public List<GameHeroData> GetAvailableHeroParty()
        {
            return GetHeroesForCurrentTile();
        }

        /// <summary>
        /// Grabs the current tile's accepted parties, and populates a list of heroes that can be included in the party.
        /// </summary>
        private List<GameHeroData> GetHeroesForCurrentTile()
        {
            List<GameHeroData> heroList = new List<GameHeroData>();

            // Locked heroes are never offered for the party, whatever the tile accepts.
            heroList = AllHeroes.Where(hero => !hero.Locked).ToList();
            if (_currentTileData != null)
            {
                // An empty AcceptedParties list, or one holding All or None, means no party
                // filter. Otherwise only heroes whose PartyID is listed are kept.
                if (_currentTileData.AcceptedParties.Length > 0 && !_currentTileData.AcceptedParties.Contains(PartyID.All) && !_currentTileData.AcceptedParties.Contains(PartyID.None))
                {
                    heroList = heroList.Where(hero => _currentTileData.AcceptedParties.Contains(hero.PartyID)).ToList();
                }

                if (heroList.Count == 0)
                {
                    Debug.LogWarning(
                        "Warning! Get Heroes for Current Tile is returning an empty party! Hero party IDs might not match the tile's accepted party ID.");
                }
            }

            return heroList;
        }

        public void ResetHeroHealthValues()
        {
            foreach (GameHeroData hero in _startingHeroes)
            {
                // Sets 0, which HandleWoundedHeroes treats as wounded the next time a tile is
                // completed.
                hero.SetSpawnHealthAmount(0);
            }
        }

        private void ResetStartingHeroes()
        {
            foreach (GameHeroData hero in _startingHeroes)
            {
                hero.SetSpawnHealthAmount(-1);
                hero.SetToUnlocked();
            }
        }

        private void ClearHeroPartyProperties()
        {
            _startingHeroes = new List<GameHeroData>();
            _addedHeroes = new List<GameHeroData>();
        }
        #endregion

        #region Consumable Info
        public List<ConsumableItemData> GetAvailableConsumables()
        {
            return GetUnusedConsumables();
        }
        public List<ConsumableItemData> GetUsedConsumables()
        {
            // Returns the live list, so changes made by a caller change this adventure's state.
            return _usedConsumables;
        }

        public void UsedAConsumable(ConsumableItemData usedConsumable)
        {
            if (usedConsumable != null)
            {
                _usedConsumables.Add(usedConsumable);
            }
        }

        private List<ConsumableItemData> GetUnusedConsumables()
        {
            var unusedConsumables = new List<ConsumableItemData>(_startingConsumables);
            
            foreach (ConsumableItemData consumable in _usedConsumables)
            {
                // List.Remove drops only the first equal entry, so each use cancels one starting
                // copy. Three potions with two used leaves one. A used item that was never in the
                // starting list changes nothing.
                unusedConsumables.Remove(consumable);
            }

            return unusedConsumables;
        }

        private void ClearConsumablesProperties()
        {
            _startingConsumables = new List<ConsumableItemData>();
            _usedConsumables = new List<ConsumableItemData>();
        }
        #endregion

        #region Loot Info
        /// <summary>
        /// Adds an individual <see cref="LootItemData"/> to the LootDropped Inventory.
        /// </summary>
        /// <param name="lootDrop">The <see cref="LootItemData"/>.</param>
        public void AddLootItem(ILoot lootDrop)
        {
            // The "as" cast stores whatever it yields for the given object, with no null check.
            _lootDropped.Add(lootDrop as LootItemData);
        }

        /// <summary>
        /// Adds an array of LootItemData to the LootDropped Inventory.
        /// </summary>
        /// <param name="lootItems">An array of <see cref="LootItemData"/>.</param>
        public void AddLootItems(LootItemData[] lootItems)
        {
            if (lootItems == null)
                return;
            
            _lootDropped.AddRange(lootItems);
        }

        /// <summary>
        /// Returns all of the loot obtained on a quest.
        /// </summary>
        public List<LootItemData> GetDroppedLoot()
        {
            // Returns the live list; changes made by a caller alter what is saved and transferred.
            return _lootDropped;
        }

        private void ClearLootProperties()
        {
            _lootDropped = new List<LootItemData>();
        }
        #endregion

        /// <summary>
        /// Determines if a hero is to be locked or unlocked and then marks these changes within the adventure
        /// data. Note that this does not unlock or lock the hero, but will be applied when the quest is completed 
        /// and saved.
        /// </summary>
        /// <param name="heroUnlockData">Hero unlock data to be queried.</param>
        public void HandleHeroLocksAndUnlocks(HeroUnlocksData heroUnlockData)
        {
            if (heroUnlockData == null)
            {
                return;
            }

            // Collect all unlocked hero's base unit data and unlock them either in the party
            // or in the added heroes.
            UnlockHeroes(heroUnlockData.UnlockedHeroes.ToList());
                        
            // Collect all locked hero's base unit data and lock them either in the party
            // or in the added heroes.
            LockHeroes(heroUnlockData.HeroesToLock.ToList());
        }

        /// <summary>
        /// Given a list of hero unit data, locates and unlocks them in the current party or in
        /// the added heroes.
        /// </summary>
        /// <param name="unlockedHeroes">List of hero unit data to be unlocked.</param>
        private void UnlockHeroes(List<GameHeroData> unlockedHeroes)
        {
            foreach (GameHeroData unlockedHeroData in unlockedHeroes)
            {
                if (unlockedHeroData == null)
                {
                    continue;
                }

                // Locate the existing hero data. If it is alrady part of the adventure, then it will
                // already have all of its Gear (Weapon, Armor, etc), so we will not want to overwrite
                // that and will use the existing data. However, if it's a new hero, then we want to
                // add its data to the appropriate list.
                var identifier = unlockedHeroData.BaseHeroData.Identifier;
                // Existing adventure data is preferred so the hero keeps the gear it already has.
                // The incoming data is used only for a hero not yet in the adventure.
                GameHeroData heroToAdd = ExistingGameHeroData(identifier) ?? unlockedHeroData;
                
                // Then do a peristent layer query. This is done so that if multiple
                // heroes with the same unit identifier are added, we don't override things
                // when if the hero is already unlocked in the peristent layer.
                if (ReusableScripts.Generic.Singleton<HeroList>.Instance.Heroes.Any(hero => hero.UniqueIdentifier.Equals(heroToAdd.BaseHeroData.Identifier)))
                {
                    var name = ReusableScripts.Generic.Singleton<HeroList>.Instance.Heroes.FirstOrDefault(hero => hero.UniqueIdentifier.Equals(heroToAdd.BaseHeroData.Identifier)).Name;
                    heroToAdd.SetPlayerGivenName(name);
                }

                heroToAdd.SetToUnlocked();

                // This is a reference check. A hero found by identifier above is already in a list
                // and is not added again.
                if (!_startingHeroes.Contains(heroToAdd) && !_addedHeroes.Contains(heroToAdd))
                {
                    _addedHeroes.Add(heroToAdd);
                }
            }
        }

        /// <summary>
        /// Given a list of hero unit data, looks for them in the current party or in the added heroes and
        /// locks them. If they exist in neither a new GameHeroData object is created and marked as locked.
        /// </summary>
        /// <param name="heroesToLock">List of hero unit data to lock.</param>
        private void LockHeroes(List<HeroUnitData> heroesToLock)
        {
            foreach (HeroUnitData heroUnit in heroesToLock)
            {
                if (heroUnit == null)
                {
                    continue;
                }

                var identifier = heroUnit.Identifier;
                // A hero that is not in the adventure is still created and added as locked, so
                // ApplyLockedStatusToMetaHeroes carries the lock into the persistent list.
                GameHeroData heroToLock = ExistingGameHeroData(identifier) ?? new GameHeroData(heroUnit);
                heroToLock.SetToLocked();

                if (!_startingHeroes.Contains(heroToLock) && !_addedHeroes.Contains(heroToLock))
                {
                    _addedHeroes.Add(heroToLock);
                }
            }
        }

        /// <summary>
        /// Locates an existing data that has the hero's identifier.
        /// </summary>
        /// <param name="identifier">Identifier of the hero unit data.</param>
        /// <returns>Game hero data with the given identifier, null if it doesn't exist.</returns>
        private GameHeroData ExistingGameHeroData(string identifier)
        {
            // AllHeroes is never null, so this always searches the combined starting and added
            // heroes.
            if (AllHeroes != null)
            {
                return AllHeroes.FirstOrDefault(hero => hero.BaseHeroData.Identifier.Equals(identifier));
            }

            return null;
        }

        /// <summary>
        /// Takes the locked status of heroes in this adventure and copies the locked status to
        /// the meta hero list.
        /// </summary>
        private void ApplyLockedStatusToMetaHeroes()
        {
            foreach (GameHeroData hero in AllHeroes)
            {
                // Find the HeroBaseInformation in the persistent data that
                // matches this adventure instance's hero. Apply locked
                // status.
                HeroBaseInformation heroBaseInfo =
                    ReusableScripts.Generic.Singleton<HeroList>.Instance.Heroes.FirstOrDefault(
                        baseInfo => baseInfo.UniqueIdentifier.Equals(hero.BaseHeroData.Identifier));

                if (heroBaseInfo != null)
                {
                    if (hero.Locked)
                    {
                        heroBaseInfo.LockHero();
                    }
                    else
                    {
                        heroBaseInfo.UnlockHero();
                    }
                }
            }
        }
        
        /// <summary>
        /// Level, difficulty, starting heroes and starting consumables are kept. Progress, added
        /// heroes, consumable use and loot are cleared. Starting heroes are unlocked and their
        /// spawn health is set to -1, which HandleWoundedHeroes does not treat as wounded.
        /// </summary>
        private void ResetToInitialState()
        {
            _completionIndex = 0;
            _encounterIsCompleted = false;
            _questIsCompleted = false;
            
            ResetStartingHeroes();
            
            _addedHeroes = new List<GameHeroData>();
            _usedConsumables = new List<ConsumableItemData>();
            _lootDropped = new List<LootItemData>();
        }
        
        private void ClearAllProperties()
        {
            ClearLevelProperties();
            ClearHeroPartyProperties();
            ClearConsumablesProperties();
            ClearLootProperties();
        }

        /// <summary>
        /// Clears all of the AdventureManager's properties and destroys the AdventureManager.
        /// </summary>
        private void ClearAndDestroy()
        {
            ClearAllProperties();

            // Unity defers the destruction, so calls made after this in the same frame still run
            // on this instance.
            Destroy(gameObject);
        }

        private string GetFileLocation(string folderLocation)
        {
            // Always uses a forward slash between folder and file name.
            return string.Format("{0}/{1}", folderLocation, _fileName);
        }

        public void Save(string folderLocation)
        {
            using (System.IO.FileStream fileStream = System.IO.File.Create(GetFileLocation(folderLocation)))
            {
                // The backpack is not part of this data, so it is not restored by Load.
                AdventureSaveData adventureData = new AdventureSaveData()
                {
                    LevelDataID = _levelData.UniqueIdentifier,
                    CompletionIndex = _encounterIsCompleted ? _completionIndex + 1 : _completionIndex,
                    DifficultySetting = _difficultySetting != null ? _difficultySetting.Name : "Normal",
                    Heroes = new List<GameHeroData>(_startingHeroes),
                    AddedHeroes = new List<GameHeroData>(_addedHeroes),
                    StartingConsumableIds = _startingConsumables != null ? _startingConsumables.Select(x => x.UniqueIdentifier).ToList() : new List<string>(),
                    UsedConsumables =  _usedConsumables != null ? _usedConsumables.Select(x => x.UniqueIdentifier).ToList() : new List<string>(),
                    LootDropped = _lootDropped != null ? _lootDropped.Select(x => x.UniqueIdentifier).ToList() : new List<string>()
                };

                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                binaryFormatter.Serialize(fileStream, adventureData);
            }
        }

        /// <summary>
        /// Saves loot tied to persistent data layer.
        /// </summary>
        public void SaveGame(bool questCompletedSave = false)
        {
            if (questCompletedSave)
            {
                // Loot, consumable use, quest completion and heroes go to the persistent layer
                // before the autosave is written, so the save includes them. The object is
                // destroyed only after both steps.
                SendUnlockedInfoToPersistentStorage();
            }
            // The flag is inverted: a quest-completed save passes false.
            Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveAutoSave(!questCompletedSave);
            
            if (questCompletedSave)
            {
                Destroy(gameObject);
            }
        }

        private void SendUnlockedInfoToPersistentStorage()
        {
            /* Player Inventory */
            if (_lootDropped == null)
            {
                Debug.LogWarning("The _lootDropped was null. (600856a3-f845-40d6-a1b4-02f996cfcdea)");
            }
            foreach (LootItemData loot in _lootDropped)
            {
                Singleton<PlayerInventory>.Instance.AddItemToInventory(loot);
            }
            
            if (_usedConsumables == null)
            {
                Debug.LogWarning("The _usedConsumables was null. (600856a3-f845-40d6-a1b4-02f996cfcdea)");
            }
            
            foreach (ConsumableItemData consumable in _usedConsumables)
            {
                Singleton<PlayerInventory>.Instance.ReduceConsumableItem(consumable);
            }
            
            /* Player Quest Completion */
            if (_levelData == null)
            {
                Debug.LogWarning("The _levelData was null. (600856a3-f845-40d6-a1b4-02f996cfcdea)");
            }
            if (_startingHeroes == null)
            {
                Debug.LogWarning("The _startingHeroes was null. (600856a3-f845-40d6-a1b4-02f996cfcdea)");
            }
            
            Singleton<QuestCompletion>.Instance.RegisterCompletedQuest(_levelData.UniqueIdentifier,
                _startingHeroes.Select(x => x.BaseHeroData).ToArray());
            
            /* Player Hero List */
            
            // Starting Heroes
            foreach (var hero in _startingHeroes
                .Where(x => ((HeroUnitData)x.BaseHeroData).IsReleaseHero && !((HeroUnitData)x.BaseHeroData).IsNpc))
            {
                Singleton<HeroList>.Instance.AddHeroToRegistry((HeroUnitData)hero.BaseHeroData, hero.PlayerGivenName);
                
                // Equipped gear goes back into the player inventory. The implicit bool check skips
                // empty slots.
                if (hero.ArmorItemData)
                    Singleton<PlayerInventory>.Instance.AddItemToInventory(hero.ArmorItemData);
                
                if (hero.CrystalItemData)
                    Singleton<PlayerInventory>.Instance.AddItemToInventory(hero.CrystalItemData);
                
                if (hero.TrinketItemData)
                    Singleton<PlayerInventory>.Instance.AddItemToInventory(hero.TrinketItemData);
                
                if (hero.WeaponItemData)
                    Singleton<PlayerInventory>.Instance.AddItemToInventory(hero.WeaponItemData);
            }
            
            // Added Heroes
            if (_addedHeroes == null)
            {
                Debug.LogWarning("The _addedHeroes was null. (600856a3-f845-40d6-a1b4-02f996cfcdea)");
            }
            
            foreach (var hero in _addedHeroes
                .Where(x => ((HeroUnitData)x.BaseHeroData).IsReleaseHero  && !((HeroUnitData)x.BaseHeroData).IsNpc))
            {
                Singleton<HeroList>.Instance.AddHeroToRegistry((HeroUnitData)hero.BaseHeroData, hero.PlayerGivenName);
                
                if (hero.ArmorItemData)
                    Singleton<PlayerInventory>.Instance.AddItemToInventory(hero.ArmorItemData);
                
                if (hero.CrystalItemData)
                    Singleton<PlayerInventory>.Instance.AddItemToInventory(hero.CrystalItemData);
                
                if (hero.TrinketItemData)
                    Singleton<PlayerInventory>.Instance.AddItemToInventory(hero.TrinketItemData);
                
                if (hero.WeaponItemData)
                    Singleton<PlayerInventory>.Instance.AddItemToInventory(hero.WeaponItemData);
            }
        }
    }
}
