/*
 * Keeps the player's save profiles. On construction it reads every .dat file in the Profiles
 * folder under persistentDataPath, skips the editor profile, and brings the list up to three by
 * creating and saving new profiles. The list is exposed read-only, and the active profile is held
 * until something sets it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using ReusableScripts.Generic;

namespace DataStorage
{
    public class ProfileManagement : Singleton<ProfileManagement>
    {
        private const string _editorIdentifier = "Editor Profile";
        private const int _numberOfProfiles = 3;
        private Profile _currentActiveProfile;

        private List<Profile> _profiles;

        public ProfileManagement()
        {
            // Loading runs in the constructor, so the first access to the singleton reads the disk
            // and may write new profile files.
            LoadAllProfiles();
        }

        public Profile CurrentActiveProfile
        {
            get
            {
                if (_currentActiveProfile != null)
                {
                    return _currentActiveProfile;
                }

                return null;
            }
            set { _currentActiveProfile = value; }
        }

        public ReadOnlyCollection<Profile> Profiles
        {
            get { return _profiles.AsReadOnly(); }
        }

        public string ProfileSaveFolderPath
        {
            get { return string.Format("{0}/Profiles", UnityEngine.Application.persistentDataPath); }
        }

        private Profile CreateProfile(string profileName, string suppliedIdentifier = null)
        {
            Profile newProfile = suppliedIdentifier == null ? new Profile(isNewProfile: true) : new Profile(suppliedIdentifier, isNewProfile: true);

            newProfile.Name = profileName;
            // Each new profile is saved before it is added to the list, so every profile created
            // here already has a file on disk.
            newProfile.SaveProfile();
            _profiles.Add( newProfile );

            return newProfile;
        }

        private void LoadAllProfiles()
        {
            _profiles = new List<Profile>();

            // Directory.GetFiles throws when the folder is missing, so the folder is created
            // first.
            if ( !Directory.Exists( ProfileSaveFolderPath ) )
            {
                Directory.CreateDirectory( ProfileSaveFolderPath );
            }

            foreach ( var curProfilePath in Directory.GetFiles( ProfileSaveFolderPath , "*.dat" ) )
            {
                var curProfile = Profile.DeserializeFile( curProfilePath );
                // The editor profile shares the folder but is kept out of the player list and does
                // not count toward the three.
                if ( curProfile.UniqueIdentifier == _editorIdentifier )
                {
                    continue;
                }

                _profiles.Add( Profile.DeserializeFile( curProfilePath ) );
            }

            if ( _profiles.Count < _numberOfProfiles )
            {
                // Numbering continues after the loaded count. With one profile loaded, the start
                // is 2 and the loop creates Profile 2 and Profile 3. With none loaded, it creates
                // Profiles 1 to 3.
                int numberOfProfilesToCreate = UnityEngine.Mathf.Clamp( _profiles.Count + 1 , 1 , 4 );
                for ( int i = numberOfProfilesToCreate ; i <= _numberOfProfiles ; i++ )
                {
                    CreateProfile( string.Format("Profile {0}", i), null);
                }
            }
        }
    }
}
