using System;
using System.Runtime.Serialization;

namespace DataStorage.Heroes
{
    [System.Serializable]
    public class HeroBaseInformation : ISerializable
    {
        #region Serialized Information Identifiers

        private const string _defaultNameSerializationIdentifier = "Default Name";
        private const string _editorNameSerializationIdentifier = "Editor Name";
        private const string _heroCurrentlyUnavailableSerializationIdentifier = "Hero Currently Unavailable";
        private const string _heroUniqueIdentifierSerializationIdentifier = "Hero Unique Identifier";
        private const string _lockedSerializationIdentifier = "Hero Locked";
        private const string _playerAssignedNameSerializationIdentifier = "Player Assigned Name";
        private const string _unlockShownToPlayerSerializationIdentifier = "Unlock Shown";

        #endregion Serialized Information Identifiers

        private string _defaultName;

        private string _editorName;

        private bool _heroCurrentlyUnavailable;

        private string _heroUniqueIdentifier;
        private bool _locked = true;
        private string _playerAssignedName;
        private bool _unlockShownToPlayer;

        /// <summary>
        /// Creates a new identification tag for a hero unit in a given save slot. This information is saved and serialized
        /// </summary>
        /// <param name="uniqueIdentifier">Unchanging unique identifier for the hero unit's hero class</param>
        /// <param name="defaultName">Name of the unit inside the unity project</param>
        /// <param name="editorName">Separate name that the editor gave to the hero in the registry.</param>
        /// <param name="locked">
        /// True if this hero should start the guild hall as locked. False if this hero should start unlocked in the guild hall.
        /// </param>
        /// <param name="unlockShownToPlayer">
        /// True if the player has already unlocked the hero and seen the alert about it being
        /// available. False if the player is supposed to see the alert for the first time
        /// </param>
        public HeroBaseInformation(string uniqueIdentifier, string defaultName, string editorName, bool locked = true, bool unlockShownToPlayer = false)
        {
            _heroUniqueIdentifier = uniqueIdentifier;
            _defaultName = defaultName;
            _editorName = editorName;
            _locked = locked;
            _unlockShownToPlayer = unlockShownToPlayer;
        }

        public HeroBaseInformation(SerializationInfo info, StreamingContext context)
        {
            _defaultName = info.GetString(_defaultNameSerializationIdentifier);
            _editorName = info.GetString(_editorNameSerializationIdentifier);
            _playerAssignedName = info.GetString(_playerAssignedNameSerializationIdentifier);
            _heroUniqueIdentifier = info.GetString(_heroUniqueIdentifierSerializationIdentifier);
            _locked = info.GetBoolean(_lockedSerializationIdentifier);
            _unlockShownToPlayer = info.GetBoolean(_unlockShownToPlayerSerializationIdentifier);
            _heroCurrentlyUnavailable = info.GetBoolean(_heroCurrentlyUnavailableSerializationIdentifier);
        }

        /// <summary>
        /// Name that the developer inputted for the unit in the unity project
        /// </summary>
        public string DefaultName
        {
            get { return _defaultName; }
        }

        /// <summary>
        /// Returns true if the hero associated with this information is locked in the guild hall
        /// </summary>
        public bool IsLocked
        {
            get { return _locked; }
        }

        /// <summary>
        /// Returns the playeer assigned name of the unit if one is available. Otherwise returns the
        /// default name of the unit
        /// </summary>
        public string Name
        {
            get { return string.IsNullOrEmpty(_playerAssignedName) ? _defaultName : _playerAssignedName; }
        }

        /// <summary>
        /// Returns the unchanging unique identifier of the hero class matched to this information record
        /// </summary>
        public string UniqueIdentifier
        {
            get { return _heroUniqueIdentifier; }
        }

        /// <summary>
        /// True if the player has already seen an unlock alert for this hero. False if the player has yet to see the
        /// unlock alert for this hero
        /// </summary>
        public bool UnlockShownToPlayer
        {
            get { return _unlockShownToPlayer; }
        }

        /// <summary>
        /// Assigns a new player name to this hero's information. The name will display in all player accessible screens.
        /// </summary>
        /// <param name="playerAssignedName">Name that the player wishes to assign to the hero class</param>
        public void AssignPlayerName(string playerAssignedName)
        {
            _playerAssignedName = playerAssignedName;
        }

        /// <summary>
        /// Locks this hero class in the guild hall and makes it unavailable to the player
        /// </summary>
        public void LockHero()
        {
            _locked = true;
        }

        /// <summary>
        /// Marks this hero as having been shown to the player
        /// </summary>
        public void PlayerShownHeroUnlock()
        {
            _unlockShownToPlayer = true;
        }

        /// <summary>
        /// Sets the unit names of this hero.
        /// </summary>
        /// <param name="defaultName">The default name of the hero inside the unity project</param>
        /// <param name="editorName">Name given to the hero inside the editor / resource system</param>
        /// <param name="playerAssignedName">The name given to the hero by the player (Not used game side)</param>
        public void SetNames(string defaultName, string editorName, string playerAssignedName = null)
        {
            _defaultName = defaultName;
            _editorName = editorName;
            _playerAssignedName = playerAssignedName;
        }

        /// <summary>
        /// Unlocks this hero class from the guild hall and makes it available to the player
        /// </summary>
        public void UnlockHero()
        {
            _locked = false;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(_defaultNameSerializationIdentifier, _defaultName);
            info.AddValue(_editorNameSerializationIdentifier, _editorName);
            info.AddValue(_playerAssignedNameSerializationIdentifier, _playerAssignedName);
            info.AddValue(_heroUniqueIdentifierSerializationIdentifier, _heroUniqueIdentifier);
            info.AddValue(_lockedSerializationIdentifier, _locked);
            info.AddValue(_unlockShownToPlayerSerializationIdentifier, _unlockShownToPlayer);
            info.AddValue(_heroCurrentlyUnavailableSerializationIdentifier, _heroCurrentlyUnavailable);
        }
    }
}
