using System;
using UnityEngine;

namespace SolroRel.Adventures
{
    /// <summary>
    /// An object holding status override information for heroes that are set to Locked on a given tile - allowing the destinations
    /// to set status overrides for these heroes.
    /// </summary>
    [System.Serializable]
    public class AdventureStatusOverride
    {
        [SerializeField] private HeroAdventureStatus _adventureStatus;
        [SerializeField] private string _heroID = "None";

        public string HeroID { get { return _heroID; } }
        public HeroAdventureStatus AdventureStatus { get { return _adventureStatus; } }
    }
}
