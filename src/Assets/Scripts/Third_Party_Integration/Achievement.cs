/*
 * Holds one achievement's data for the platform managers: an id string, the name of the stat that
 * tracks progress, and the value that stat must reach. Most IAchievement members are plain
 * auto-properties. Only id, StatName and FinalValue read and write the protected fields that the
 * constructors set.
 */
using System;
using UnityEngine.SocialPlatforms;

namespace ThirdPartyIntegration
{
    public class Achievement : UnityEngine.SocialPlatforms.IAchievement
    {
        protected double _finalValue;

        protected string _id;

        protected string _statName;

        public Achievement(AchievementIdentifier achievmentId, string statName, double finalValue)
        {
            // The id is the enum member's name, for example ACH_WIN_ONE_GAME.
            _id = achievmentId.ToString();
            _statName = statName;
            _finalValue = finalValue;
        }

        /// <summary>
        /// Copies only the id from another achievement. Stat name stays null and final value stays
        /// 0.
        /// </summary>
        public Achievement(IAchievement achivement)
        {
            _id = achivement.id;
        }

        public virtual bool completed { get; set; }

        public virtual double CurrentValue { get; set; }

        public virtual string Description { get; set; }

        public virtual double FinalValue
        {
            get
            {
                return _finalValue;
            }
            set
            {
                _finalValue = value;
            }
        }

        public virtual bool hidden { get; set; }

        public virtual string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public virtual DateTime lastReportedDate { get; set; }
        public virtual string Name { get; set; }

        public virtual double percentCompleted { get; set; }

        public virtual string StatName
        {
            get
            {
                return _statName;
            }
            set
            {
                _statName = value;
            }
        }

        public virtual void ReportProgress(Action<bool> callback)
        {
        }
    }
}
