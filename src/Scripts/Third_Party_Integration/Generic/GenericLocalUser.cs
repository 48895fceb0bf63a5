/*
 * Fixed local-user profile for the generic platform. Each member logs its access with Debug.Log
 * and returns a constant. Id and userName are both "Generic User", state is Offline, underage is
 * false, and authenticated is true. Authenticate and LoadFriends call their callbacks with true
 * before returning and store nothing, so every instance behaves the same.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

namespace ThirdPartyIntegration.Generic
{
    public class GenericLocalUser : IUserProfile, ILocalUser
    {
        #region IUserProfile implementation
        public string id
        {
            get
            {
                Debug.Log("Accessed generic user's id");
                return "Generic User";
            }
        }

        public string userName
        {
            get
            {
                Debug.Log("Accessed generic user's name.");
                return "Generic User";
            }
        }

        public Texture2D image
        {
            get
            {
                Debug.Log("Accessed generic user's image");
                // There is no avatar; callers get null.
                return null;
            }
        }

        public UserState state
        {
            get
            {
                Debug.Log("Accessed generic user's state");
                // Reports Offline even though authenticated is always true.
                return UserState.Offline;
            }
        }

        public bool isFriend
        {
            get
            {
                Debug.Log("Checked if was friends with local user.");
                return true;
            }
        }

        public bool underage
        {
            get
            {
                Debug.Log("Checked if the generic user is underage.");
                return false;
            }
        }

        #endregion

        #region ILocalUser implementation
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Authenticated user");
            callback(true);
        }

        public void LoadFriends(Action<bool> callback)
        {
            Debug.Log("loaded the user's friends");
            callback(true);
        }

        public bool authenticated
        {
            get
            {
                Debug.Log("Check if the generic user is authenticated");
                return true;
            }
        }

        public IUserProfile[] friends
        {
            get
            {
                Debug.Log("Retrieved Generic User's Friends");
                // Null even after LoadFriends reports success, so callers must null-check it.
                return null;
            }
        }
        #endregion
    }
}
