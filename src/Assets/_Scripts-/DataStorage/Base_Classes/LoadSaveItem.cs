using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using ReusableScripts.Generic;

namespace DataStorage
{
    /// <summary>
    /// Base for singleton save parts. Each part is stored as one binary file inside a save folder,
    /// and subclasses supply the file name and the conversion to and from the serializable form.
    /// </summary>
    public abstract class LoadSaveItem<TSerializable, TBaseClass> : Singleton<TBaseClass> where TBaseClass : class, new()
    {
        protected abstract string _fileName { get; }

        protected abstract void ClearInformation();

        protected void CreateDefaultFile(string folderLocation)
        {
            CreateDefaults();

            // Must pass false. Save with true calls back into CreateDefaultFile, so passing true
            // here would recurse without end.
            Save(folderLocation, false);
        }

        protected abstract void CreateDefaults();

        protected abstract TSerializable CreateSerializableObject();

        /// <summary>
        /// Used to load all of the necessary information for a given save slot
        /// This method is self containing and will call the OnObjectDeserialized method
        /// if it needs to load information
        /// </summary>
        /// <param name="folderLocation">Absolute path to a directory containing save files that match the file name parameter of this object</param>
        public void Load(string folderLocation)
        {
            string filePath = GetFileLocation(folderLocation);

            // Clears before the file check, so state from a previously loaded slot never survives
            // into the defaults or the loaded data.
            ClearInformation();

            // if the information file was not found, create it with default information
            if (!File.Exists(filePath))
            {
                CreateDefaultFile(folderLocation);
                return;
            }

            TSerializable loadedInformation;
            using (FileStream file = File.Open(filePath, FileMode.Open))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // Both this loader and SaveSlot.Deserialize resolve types in the file through
                // SaveFileBinder. Save does not set it, because writing needs no binder.
                bf.Binder = new SaveFileBinder();
                loadedInformation = (TSerializable) bf.Deserialize(file);
            }

            OnObjectDeserialized(loadedInformation);
        }

        protected abstract void OnObjectDeserialized(TSerializable deserializedObject);

        protected string GetFileLocation(string folderLocation)
        {
            // For example, folder "Saves/Save Slot 2" with file name "Heroes" gives "Saves/Save
            // Slot 2/Heroes".
            return string.Format("{0}/{1}", folderLocation, _fileName);
        }

        /// <summary>
        /// Used to serialize all of the internal information to the specificed save slot
        /// </summary>
        /// <param name="folderLocation">Absolute path to a directory containing save files that match the file name parameter of this object</param>
        /// <param name="isInitialFile">Sometimes we want to create a new save file. This allows us to override the current object and generate new defaults</param>
        public void Save(string folderLocation, bool isInitialFile = false)
        {
            // if the directory we are supposed to save the file in doesnt exist,
            // then create it now
            if (!Directory.Exists(folderLocation))
            {
                // The folder is created before the isInitialFile branch, because CreateDefaultFile
                // also ends in a write into this folder.
                Directory.CreateDirectory(folderLocation);
            }

            // if this is the initial file, just write some default information for the save to make
            if (isInitialFile)
            {
                CreateDefaultFile(folderLocation);
                return;
            }

            TSerializable serializableObject = CreateSerializableObject();
            // File.Create truncates an existing file, so every save fully replaces the previous
            // contents.
            using (FileStream file = File.Create(GetFileLocation(folderLocation)))
            {
                BinaryFormatter bf = new BinaryFormatter();

                // serialize our current state into a save item
                bf.Serialize(file, serializableObject);
            }
        }
    }
}
