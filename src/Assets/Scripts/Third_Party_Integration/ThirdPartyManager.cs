/*
 * Keeps a lookup of platform achievements keyed by the AchievementIdentifier enum and applies
 * progress and unlocks to them. On awake it creates a GenericAchievementManager on a new
 * GameObject and asks it to load achievements. The load callback rebuilds the dictionary and only
 * then sets Loaded. Until that callback runs the dictionary is empty, so progress and unlock calls
 * only log and return.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ReusableScripts.MonoBehaviours;
using ThirdPartyIntegration.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;


namespace ThirdPartyIntegration
{
    public class ThirdPartyManager : SingletonMonoBehaviour<ThirdPartyManager>
    {
        private Dictionary<AchievementIdentifier, Achievement> _achievements = new Dictionary<AchievementIdentifier, Achievement>();

        private bool _loaded;


        private PlatformManager _socialPlatform;

        #region Properties and Variables

        public Dictionary<AchievementIdentifier, Achievement> Achievements
        {
            get
            {
                return _achievements;
            }
        }

        public ReadOnlyCollection<Achievement> AchievementsList
        {
            get
            {
                // Builds a new read-only snapshot on each access, so later dictionary changes
                // don't show in a list already taken.
                return (from pair in _achievements select pair.Value).ToList().AsReadOnly();
            }
        }

        public bool Loaded
        {
            get
            {
                return _loaded;
            }
        }

        #endregion

        // Use this for initialization
        protected override void AdvancedAwake()
        {
            base.AdvancedAwake();
            _socialPlatform = (new GameObject(typeof(GenericAchievementManager).FullName)).AddComponent<GenericAchievementManager>();
            if (_socialPlatform != null)
            {
                _socialPlatform.LoadAchievements(
                    (IAchievement[] achs) =>
                    {
                        // A fresh dictionary replaces the old one. Ids that match no enum name all
                        // map to DEFAULT, so the last such achievement holds that key.
                        _achievements = new Dictionary<AchievementIdentifier, Achievement>();
                        foreach (Achievement a in achs)
                        {
                            _achievements[ToAchieve(a.id)] = a;
                        }
                        _loaded = true;
                    });
            }
        }

        #region Methods
        public Achievement GetAchievement(AchievementIdentifier id)
        {
            if (!_achievements.ContainsKey(id))
            {
                // For an unknown id, returns a new Achievement wrapping a platform-created one
                // without storing it, so each call yields a separate object.
                return new Achievement(_socialPlatform.CreateAchievement());
            }
            return _achievements[id];
        }

        public void ProgressAchievement(AchievementIdentifier id, float incrementValue)
        {
            if (!_achievements.ContainsKey(id))
            {
                Debug.Log(string.Format("Achievement {0} not found.", id));
                return;
            }
            // Adds to the stored CurrentValue; incrementValue is not checked, so zero or negative
            // values pass straight through.
            _achievements[id].CurrentValue += incrementValue;
        }

        public static AchievementIdentifier ToAchieve(string achievement)
        {
            // Exact, case-sensitive comparison against each enum name; a null or unmatched string
            // falls through to DEFAULT.
            foreach (AchievementIdentifier identifier in System.Enum.GetValues(typeof(AchievementIdentifier)))
            {
                if (identifier.ToString().Equals(achievement))
                {
                    return identifier;
                }
            }
            return AchievementIdentifier.DEFAULT;
        }

        public void UnlockAchievement(AchievementIdentifier id)
        {
            if (!_achievements.ContainsKey(id))
            {
                Debug.Log(string.Format("Achievement {0} not found.", id));
                return;
            }
            _achievements[id].percentCompleted = 1;
        }
        #endregion
    }
}
