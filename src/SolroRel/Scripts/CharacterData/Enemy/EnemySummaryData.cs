/*
 * A ScriptableObject asset that names one enemy and holds its faction, level and rank in
 * serialized fields. Code can set Name and Identifier, while faction, level and rank are read-only
 * here and come only from the serialized asset.
 */
using System;
using EditorData;
using SolroRel.Units;
using UnityEngine;
using Unit;

namespace CharacterData.Enemy
{
    /// <summary>
    /// Holds general data about an enemy: who it is, its faction, level and rank.
    /// </summary>
    [Serializable]
    public class EnemySummaryData : ScriptableObject, IDataItem, IEnemySummaryData, IEditorUnit
    {
        [SerializeField]
        private string _name;
        [SerializeField]
        private string _identifier;
        [SerializeField]
        private Faction _faction;
        [SerializeField]
        private int _level;
        [SerializeField]
        private UnitRank _rank;

        #region Public Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }
        public Faction Faction
        {
            get { return _faction; }
        }
        public int Level
        {
            get { return _level; }
        }
        public UnitRank Rank
        {
            get { return _rank; }
        }

        #endregion

        #region IDataItem Implementation

        /// <summary>
        /// Copy always throws InvalidOperationException, so any code that copies data items must
        /// never pass this type to it.
        /// </summary>
        public IDataItem Copy()
        {
            throw new InvalidOperationException("This function on this object should never be called! You can not make a copy of an enemy summary data file.");
        }

        #endregion
    }
}
