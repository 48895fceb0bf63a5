/*
 * Serializable record of one darkness meter action: a cost, a name, an on-death flag and a list of
 * filters. GetEnemies runs an enemy list through every filter and returns the combined matches as
 * interface-typed entries.
 */
using System;
using System.Collections.Generic;
using SolroRel.Units;
using UnityEngine;
using System.Linq;

namespace CharacterData.Spawner
{
    /// <summary>
    /// Holds the values for a single darkness meter action.
    /// </summary>
    [Serializable]
    public class DarknessMeterAction
    {
        #region Member Variables - Private Variables

        #region Serialized Variables

        [SerializeField]
        private int _cost;
        [SerializeField]
        private List<DarknessMeterActionFilters> _darknessMeterFilters;
        [SerializeField]
        private bool _isOnDeath;
        [SerializeField]
        private string _name;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Empty constructor for serializable class.
        /// </summary>
        public DarknessMeterAction()
        {
            // The filter list starts empty rather than null, so GetEnemies can loop over it right
            // away; an action with no filters yields an empty array.
            _darknessMeterFilters = new List<DarknessMeterActionFilters>();
        }

        #endregion

        #region Public Properties

        public int Cost
        {
            get { return _cost; }
            set { _cost = value; }
        }
        /// <summary>
        /// There is no setter, so filters are added or removed on the returned list itself rather
        /// than by swapping in another list.
        /// </summary>
        public List<DarknessMeterActionFilters> DarknessMeterFilters
        {
            get { return _darknessMeterFilters; }
        }
        public bool IsOnDeath
        {
            get { return _isOnDeath; }
            set { _isOnDeath = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Results are appended in filter order with no de-duplication, so an enemy matched by two
        /// filters appears twice; for example, filters matching 2 and 3 entries give an array of 5.
        /// </summary>
        public CharacterData.Enemy.IEnemySummaryData[] GetEnemies(List<CharacterData.Enemy.EnemySummaryData> enemyList)
        {
            List<CharacterData.Enemy.EnemySummaryData> enemySummaryList = new List<CharacterData.Enemy.EnemySummaryData>();

            foreach (DarknessMeterActionFilters filter in _darknessMeterFilters)
            {
                enemySummaryList.AddRange(filter.GetEnemies(enemyList));
            }
            // A fresh array is built on each call, so changing it does not affect later calls.
            return enemySummaryList.Select(x => x as CharacterData.Enemy.IEnemySummaryData).ToArray();

        }

        #endregion
    }

}
