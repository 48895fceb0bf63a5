/*
 * Represents one save slot on disk and drives the saving and loading of game state into it. The
 * slot's own small record (slot number, auto-save and tile-save flags, save time, next story name)
 * is written with BinaryFormatter through ISerializable to a .dat file that sits beside a folder
 * of the same name. Every other system saves into, or loads from, that folder. The Profile is not
 * serialized, so after Deserialize a caller must assign Profile before using any path, Load, Save
 * or Destroy.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DataStorage.GuildHall;
using DataStorage.Heroes;
using DataStorage.Inventory;
using ReusableScripts.Generic;
using SolroRel.Adventures;
using UnityEngine;

namespace DataStorage
{
    [System.Serializable]
    public class SaveSlot : ISerializable
    {
        #region Private Information

        /// <summary>
        /// GetObjectData and the deserialization constructor must use the same keys, so renaming
        /// one means existing save files can no longer supply that value.
        /// </summary>
        private const string _saveSlotIdentifierSerializationIdentifier = "Save Slot";
        private const string _isAutoSaveSerializationIdentifier = "Is Auto Save Slot";
        private const string _saveTimeSerializationIdentifier = "Save Time";
        private const string _isTileSaveSerializationIdentifier = "Is Tile Save";

        private const string _nextStoryMissionNameSerializationIdentifier = "Next Story Name";

        private bool _isAutoSaveSlot;
        private bool _isTileSave;

        /// <summary>
        /// Left out of the binary record, yet both path properties dereference it, so it must be
        /// set before they are read.
        /// </summary>
        [NonSerialized]
        private Profile _profile;

        private int _saveSlotIdentifier;
        private DateTime _saveTime;

        private string _nextStoryName = string.Empty;

        #endregion Private Information

        public SaveSlot(bool isAutoSave = false, bool isTileSave = false, int saveSlotIdentifier = 1)
        {
            _isAutoSaveSlot = isAutoSave;
            _isTileSave = isTileSave;
            _saveSlotIdentifier = saveSlotIdentifier;

            // Initial timestamp in local time, which Save overwrites on every write.
            _saveTime = DateTime.Now;
        }

        /// <summary>
        /// BinaryFormatter calls this constructor when reading. Each Get call throws a
        /// SerializationException if its key is missing from the stored record, and Profile stays
        /// null here.
        /// </summary>
        public SaveSlot(SerializationInfo info, StreamingContext context)
        {
            _saveSlotIdentifier = info.GetInt32(_saveSlotIdentifierSerializationIdentifier);
            _isAutoSaveSlot = info.GetBoolean(_isAutoSaveSerializationIdentifier);
            _saveTime = info.GetDateTime(_saveTimeSerializationIdentifier);
            _isTileSave = info.GetBoolean(_isTileSaveSerializationIdentifier);
            _nextStoryName = info.GetString(_nextStoryMissionNameSerializationIdentifier);
        }

        public bool IsAutoSave
        {
            get { return _isAutoSaveSlot; }
            set { _isAutoSaveSlot = value; }
        }

        public bool IsTileSave
        {
            get { return _isTileSave; }
            set { _isTileSave = value; }
        }

        public string NextStoryName
        {
            get { return _nextStoryName; }
            set { _nextStoryName = value; }
        }

        public Profile Profile
        {
            get { return _profile; }
            set { _profile = value; }
        }

        /// <summary>
        /// The folder name depends only on the flags and the number. Slot 3 gives "&lt;profile
        /// folder&gt;/Save Slot 3", while an auto-save slot always gives "&lt;profile
        /// folder&gt;/Auto Save", whatever its number.
        /// </summary>
        public string SaveSlotFolderPath
        {
            get
            {
                // save slot is an auto save
                if (_isAutoSaveSlot)
                {
                    return string.Format("{0}/{1}", _profile.ProfileSaveFolderPath, "Auto Save");
                }

                // save slot is just a normal save slot
                return string.Format("{0}/{1}", _profile.ProfileSaveFolderPath, string.Format("Save Slot {0}", _saveSlotIdentifier));
            }
        }

        public int SaveSlotIdentifier
        {
            get { return _saveSlotIdentifier; }
        }

        public DateTime SaveTime
        {
            get { return _saveTime; }
        }

        /// <summary>
        /// Uses the same naming as SaveSlotFolderPath plus ".dat", so the record file sits next to
        /// its folder inside the profile folder, for example "Save Slot 3.dat" beside "Save Slot
        /// 3".
        /// </summary>
        private string _saveSlotFilePath
        {
            get
            {
                // save slot is an auto save
                if (_isAutoSaveSlot)
                {
                    return string.Format("{0}/{1}.dat", _profile.ProfileSaveFolderPath, "Auto Save");
                }

                // save slot is just a normal save slot
                return string.Format("{0}/{1}.dat", _profile.ProfileSaveFolderPath, string.Format("Save Slot {0}", _saveSlotIdentifier));
            }
        }

        public static SaveSlot Deserialize(string saveSlotPath)
        {
            SaveSlot newSaveSlot;

            using (FileStream file = File.Open(saveSlotPath, FileMode.Open))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // SaveFileBinder resolves the type names stored in the file while it is read.
                bf.Binder = new SaveFileBinder();
                newSaveSlot = (SaveSlot)bf.Deserialize(file);
            }

            return newSaveSlot;
        }

        /// <summary>
        /// Used to completely remove this save slot from existence
        /// </summary>
        public void Destroy()
        {
            // File.Delete does nothing when the file is missing, but Directory.Delete throws if
            // the folder is missing. The true argument removes the folder's contents as well.
            File.Delete(_saveSlotFilePath);
            Directory.Delete(SaveSlotFolderPath, true);
        }

        /// <summary>
        /// Loads information from the serialized save slot into the 
        /// running game save
        /// </summary>
        public void Load()
        {
            // use this profile's information at the active profile
            ProfileManagement.Instance.CurrentActiveProfile = _profile;

            // load each portions of the save file
            PlayerInventory.Instance.Load(SaveSlotFolderPath);
            // Each system reads its own files from the same slot folder. The active profile has
            // already been switched before these calls run.
            GuildHall.GuildHall.Instance.Load(SaveSlotFolderPath);
            HeroList.Instance.Load(SaveSlotFolderPath);
            QuestCompletion.Instance.Load(SaveSlotFolderPath);
            Meta.MetaInformation.MetaInformation.Instance.Load(SaveSlotFolderPath);

            // if this was an adventure save point, then load that information as well
            if (_isTileSave)
            {
                // Adventure state exists only for tile saves. When no AdventureManager is present,
                // one is created on a new GameObject and loaded right away.
                if (AdventureManager.Instance == null)
                {
                    GameObject newManager = UnityEngine.Object.Instantiate(new GameObject("Adventure Manager"));
                    newManager.AddComponent<AdventureManager>().Load(SaveSlotFolderPath);
                }
                else
                {
                    AdventureManager.Instance.Load(SaveSlotFolderPath);
                }
            }
        }

        /// <summary>
        /// Saves all of the current system information to the serializable file on the disk
        /// </summary>
        /// <param name="betweenTile">True if this save is made between the tiles of an adventure, so the adventure is saved as well</param>
        public void Save(bool betweenTile, bool isFirstSave = false)
        {
            // Time and tile flag are set before the record is serialized below, so the written
            // header reflects this save.
            _saveTime = System.DateTime.Now;
            _isTileSave = betweenTile;

            // update the story name to the most up to date story we can play
            LevelData.LevelData[] stories = LevelData.LevelDataRegistry.Instance.GetAllUnlockedNotCompletedStories();
            // Takes the QuestName of the first story returned by
            // GetAllUnlockedNotCompletedStories, or "Campaign Completed" when that array is empty.
            // This string is stored in the slot record.
            NextStoryName = stories.Length == 0 ? "Campaign Completed" : stories[0].QuestName;

            // serialize our save slot data
            using (FileStream file = File.Create(_saveSlotFilePath))
            {
                // Serializing this object calls GetObjectData. File.Create overwrites any earlier
                // record file.
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(file, this);
            }

            // then serialize the rest of the save
            PlayerInventory.Instance.Save(SaveSlotFolderPath, isFirstSave);
            // isFirstSave is passed unchanged to each system's Save, together with the slot
            // folder.
            GuildHall.GuildHall.Instance.Save(SaveSlotFolderPath, isFirstSave);
            HeroList.Instance.Save(SaveSlotFolderPath, isFirstSave);
            QuestCompletion.Instance.Save(SaveSlotFolderPath, isFirstSave);
            Meta.MetaInformation.MetaInformation.Instance.Save(SaveSlotFolderPath, isFirstSave);

            // Adventure state is written only when the save was made between tiles, and it goes
            // into the same slot folder.
            if (_isTileSave)
            {
                if (AdventureManager.InstanceIsNull)
                {
                    Debug.LogError("The adventure manager was null and we could not save.");
                }

                AdventureManager.Instance.Save(SaveSlotFolderPath);
            }
        }

        /// <summary>
        /// Writes the five values under the same keys the deserialization constructor reads.
        /// Profile is not included.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(_isAutoSaveSerializationIdentifier, _isAutoSaveSlot);
            info.AddValue(_saveSlotIdentifierSerializationIdentifier, _saveSlotIdentifier);
            info.AddValue(_saveTimeSerializationIdentifier, _saveTime);
            info.AddValue(_isTileSaveSerializationIdentifier, _isTileSave);

            info.AddValue(_nextStoryMissionNameSerializationIdentifier, _nextStoryName);
        }
    }
}
