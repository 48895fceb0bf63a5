/*
 * Represents a player profile whose name, creation time, last save time and identifier are
 * binary-serialized into one .dat file, while its save slots live as separate .dat files in a
 * per-profile folder. The slots are never written with the profile; LoadAllSaveSlots rebuilds them
 * from that folder whenever a profile is deserialized or constructed as an existing profile.
 * CreateSaveSlot, SaveAutoSave and SaveGameState all end in SaveSlot.Save. Each loaded or created
 * slot is linked back to its owning profile, and DeserializeFile and SaveProfile read and write
 * the profile file itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ReusableScripts.Generic;

namespace DataStorage
{
    /// <summary>
    /// Class that represents a complete profile for the player with their save slots for their games
    /// being played.
    /// </summary>
    [Serializable]
    public class Profile : ISerializable
    {
        /// <summary>
        /// These keys are shared by GetObjectData and the deserializing constructor; renaming any
        /// one of them stops existing profile files from being read.
        /// </summary>
        private const string _lastSaveSerializationIdentifier = "Last Save Time";
        private const string _nameSerializationIdentifier = "Name";
        private const string _timeCreatedSerializationIdentifier = "Time Created";
        private const string _uniqueIdentifierSerializationIdentifier = "Unique Identifier";
        private string _uniqueIdentifier;
        private DateTime _lastSaveTime = DateTime.Now;
        private string _name = "New Profile";
        /// <summary>
        /// Filled only by LoadAllSaveSlots and CreateSaveSlot; the list is not part of the
        /// serialized data.
        /// </summary>
        private List<SaveSlot> _saveSlots = new List<SaveSlot>();
        private DateTime _timeCreated = DateTime.Now;

        /// <summary>
        /// Called by BinaryFormatter: reads back the four values written by GetObjectData, then
        /// rebuilds the slot list from disk, which needs ProfileManagement.Instance to be
        /// available.
        /// </summary>
        public Profile( SerializationInfo info, StreamingContext context )
        {
            _name = info.GetString( _nameSerializationIdentifier );
            _timeCreated = info.GetDateTime( _timeCreatedSerializationIdentifier );
            _lastSaveTime = info.GetDateTime( _lastSaveSerializationIdentifier );
            _uniqueIdentifier = info.GetString( _uniqueIdentifierSerializationIdentifier );

            LoadAllSaveSlots();
        }

        public Profile( bool isNewProfile = false )
        {
#pragma warning disable 219
            // Draws new GUIDs until none matches an identifier already held by ProfileManagement's
            // profiles, so the folder and file names built from it stay distinct.
            do
            {
                _uniqueIdentifier = Guid.NewGuid().ToString();
            } while ( ProfileManagement.Instance.Profiles.Any( x => x.UniqueIdentifier == _uniqueIdentifier ) );
#pragma warning restore 219
            // A new profile has no slot folder yet, so loading, which would also create the
            // folder, is skipped.
            if ( !isNewProfile )
            {
                LoadAllSaveSlots();
            }
        }

        /// <summary>
        /// Takes the identifier as given, with no check against existing profiles.
        /// </summary>
        public Profile( string uniqueIdentifier , bool isNewProfile = false )
        {
            _uniqueIdentifier = uniqueIdentifier;

            if ( !isNewProfile )
            {
                LoadAllSaveSlots();
            }
        }

        public DateTime LastSaveTime
        {
            get { return _lastSaveTime; }
        }

        public int NextSaveSlotIdentifier
        {
            get
            {
                // Caps manual slots at three, and the autosave is not counted. Example: slots -1
                // (auto), 1, 2, 3 give -1; slots -1, 1, 2 give 3.
                if ( _saveSlots.Count( x => !x.IsAutoSave ) >= 3 )
                {
                    return -1;
                }
                // With no slots, DefaultIfEmpty yields 0, so the first identifier is 1.
                return _saveSlots.Select( x => x.SaveSlotIdentifier ).DefaultIfEmpty( 0 ).Max() + 1;
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Folder holding the slot files, in the form "&lt;root&gt;/&lt;name&gt;
        /// (&lt;identifier&gt;)"; because the name is part of it, changing Name points the profile
        /// at a different folder.
        /// </summary>
        public string ProfileSaveFolderPath
        {
            get
            {
                return
                    string.Format( "{0}/{1} ({2})" ,
                                   ProfileManagement.Instance.ProfileSaveFolderPath ,
                                   _name ,
                                   _uniqueIdentifier );
            }
        }

        public ReadOnlyCollection<SaveSlot> SaveSlots
        {
            get
            {
                // Guards against a profile whose list was never set by reloading it from disk.
                if ( _saveSlots == null )
                {
                    LoadAllSaveSlots();
                }

                return _saveSlots.AsReadOnly();
            }
        }

        public DateTime TimeCreated
        {
            get { return _timeCreated; }
        }

        public string UniqueIdentifier
        {
            get { return _uniqueIdentifier; }
        }

        /// <summary>
        /// Sits beside the slot folder in the root, with the same "&lt;name&gt;
        /// (&lt;identifier&gt;)" stem plus .dat.
        /// </summary>
        private string _profileSaveFilePath
        {
            get
            {
                return string.Format("{0}/{1} ({2}).dat", ProfileManagement.Instance.ProfileSaveFolderPath, _name, _uniqueIdentifier);
            }
        }

        public SaveSlot CreateSaveSlot( int slotIdentifier , bool isAutoSave = false , bool isTileSave = false, bool isInitialSave = false)
        {
            // An existing slot with the same identifier is reused and overwritten rather than
            // duplicated.
            var saveSlot = _saveSlots.FirstOrDefault( x => x.SaveSlotIdentifier == slotIdentifier );
            if ( saveSlot == null )
            {
                saveSlot = new SaveSlot( isAutoSave , isTileSave , slotIdentifier ) { Profile = this };
                _saveSlots.Add( saveSlot );
            }

            saveSlot.Save( isTileSave , isInitialSave );

            return saveSlot;
        }

        public void DeleteSaveSlot( SaveSlot saveSlot )
        {
            _saveSlots.Remove( saveSlot );
            // The slot is removed from the list first, then its own Destroy runs.
            saveSlot.Destroy();
        }

        public static Profile DeserializeFile( string profilePath )
        {
            Profile profile;
            using ( FileStream openingFileStream = File.Open( profilePath , FileMode.Open ) )
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // The binder limits the types the stream may name to Profile, string and DateTime;
                // any other type raises SerializationException.
                binaryFormatter.Binder = new ProfileSerializationBinder();
                profile = (Profile)binaryFormatter.Deserialize( openingFileStream );
            }

            return profile;
        }

        public void SaveAutoSave( bool betweenTile = true , bool isFirstCreation = false )
        {
            // Makes this the active profile before saving when none is set.
            if ( ProfileManagement.Instance.CurrentActiveProfile == null )
            {
                ProfileManagement.Instance.CurrentActiveProfile = this;
            }

            // Only one autosave is kept: the first autosave slot is saved again, and if none
            // exists one is created with identifier -1.
            if ( _saveSlots.Any( x => x.IsAutoSave ) )
            {
                _saveSlots.First( x => x.IsAutoSave ).Save( betweenTile , isFirstCreation );
                return;
            }

            CreateSaveSlot( -1 , true , betweenTile, isFirstCreation);
        }

        public SaveSlot SaveGameState( SaveSlot saveSlot )
        {
            if ( saveSlot == null )
            {
                // The count includes the autosave, so an autosave plus three manual slots (four)
                // throws, while three slots in total still get a new one.
                if ( _saveSlots.Count > 3 )
                {
                    throw new ArgumentException( "You must define a save slot or an auto save if the profile is full already." );
                }
                // Uses the same identifier rule as NextSaveSlotIdentifier but without its
                // three-manual-slot cap; the new slot is never an autosave or a tile save.
                return CreateSaveSlot( _saveSlots.Select( x => x.SaveSlotIdentifier ).DefaultIfEmpty( 0 ).Max() + 1 , isTileSave: false, isInitialSave: false);
            }

            // Keeps the slot's existing tile-save flag.
            saveSlot.Save( saveSlot.IsTileSave , false );
            return saveSlot;
        }

        public void SaveProfile()
        {
            // Creates a new file and serializes all the profile data into that file.
            using ( FileStream newFile = File.Create( _profileSaveFilePath ) )
            {
                // File.Create replaces any earlier file at this path.
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize( newFile , this );
            }
        }

        private void LoadAllSaveSlots()
        {
            _saveSlots = new List<SaveSlot>();

            // Creating the folder here means a profile with no saves still gets an empty folder.
            if ( !Directory.Exists( ProfileSaveFolderPath ) )
            {
                Directory.CreateDirectory( ProfileSaveFolderPath );
            }

            foreach ( var curProfilePath in Directory.GetFiles( ProfileSaveFolderPath , "*.dat" ) )
            {
                // Each .dat file in the folder is one slot, and each loaded slot is linked back to
                // this profile.
                var curSaveSlot = SaveSlot.Deserialize( curProfilePath );
                curSaveSlot.Profile = this;
                _saveSlots.Add( curSaveSlot );
            }
        }

        /// <summary>
        /// Writes only these four values; save slots are persisted separately in their own files.
        /// </summary>
        public void GetObjectData( SerializationInfo info , StreamingContext context )
        {
            info.AddValue( _nameSerializationIdentifier , _name );
            info.AddValue( _timeCreatedSerializationIdentifier , _timeCreated );
            info.AddValue( _lastSaveSerializationIdentifier , _lastSaveTime );
            info.AddValue( _uniqueIdentifierSerializationIdentifier , _uniqueIdentifier );
        }

        private sealed class ProfileSerializationBinder : SerializationBinder
        {
            public override Type BindToType( string assemblyName , string typeName )
            {
                if ( typeName == typeof( Profile ).FullName ) return typeof( Profile );
                if ( typeName == typeof( string ).FullName ) return typeof( string );
                if ( typeName == typeof( DateTime ).FullName ) return typeof( DateTime );
                throw new SerializationException( "Unexpected type in profile file: " + typeName );
            }
        }
    }
}
