/*
 * Local-user profile backed by Steamworks. Authenticate fills the cached id and persona name only
 * when SteamManager reports Steam initialized, so id and userName are null until a successful
 * call. The state property is read from Steam on every access. Image, isFriend and underage return
 * fixed values.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;

namespace ThirdPartyIntegration.Steam
{
    public class SteamLocalUser : IUserProfile, ILocalUser
    {
        private bool _authenticated;
        private string _id;
        private string _userName;

        #region IUserProfile implementation

        public string id
        {
            get
            {
				return _id;
            }
        }

        public string userName
        {
            get
            {
				return _userName;
            }
        }

        public Texture2D image
        {
            get
            {
                return null;
            }
        }

        public UserState state
        {
            get
            {
				// Steam persona states not listed below map to Playing.
				switch (Steamworks.SteamFriends.GetPersonaState())
				{
					case Steamworks.EPersonaState.k_EPersonaStateOffline:
						return UserState.Offline;
					case Steamworks.EPersonaState.k_EPersonaStateOnline:
						return UserState.Online;
					case Steamworks.EPersonaState.k_EPersonaStateBusy:
						return UserState.OnlineAndBusy;
					case Steamworks.EPersonaState.k_EPersonaStateAway:
						return UserState.OnlineAndAway;
					default:
						return UserState.Playing;
				}
            }
        }

        public bool isFriend
        {
            get
            {
                return true;
            }
        }

        public bool underage
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region ILocalUser implementation

        public void Authenticate(Action<bool> callback)
        {
			// A failed call leaves the cached fields as they were, so an earlier successful result
			// is kept.
			if (!SteamManager.Initialized)
			{
				callback(false);
				return;
			}
			_authenticated = true;
			// The Steam ID is stored as its string form.
			_id = Steamworks.SteamUser.GetSteamID().ToString();
			_userName = Steamworks.SteamFriends.GetPersonaName();
            callback(true);
        }

        public void LoadFriends(Action<bool> callback)
        {
        }

        public bool authenticated
        {
            get
            {
				return _authenticated;
            }
        }

        public IUserProfile[] friends
        {
            get
            {
				// Null even after authentication, so callers must check before use.
				return null;
            }
        }

        #endregion
    }
}
