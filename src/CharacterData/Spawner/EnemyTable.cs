/*
 * ScriptableObject asset for a spawner's enemy table, holding a category, a name and a list of
 * enemy summaries. The list is exposed for editing through Enemies and as a read-only view through
 * IEnemyTable, and Copy produces a separate asset instance with the same values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EditorData;
using CharacterData.Enemy;
using UnityEngine;

namespace CharacterData.Spawner
{
    /// <summary>
    /// Summary data for a table of a list of enemies and their spawn values for the spawner
    /// </summary>
    [Serializable]
    public class EnemyTable : ScriptableObject, IDataItem, IEnemyTable
    {
        #region Member Variables

        [SerializeField]
        private EnemyTableCategory _category;
        [SerializeField]
        private List<EnemySummaryData> _enemies;
        [SerializeField]
        private string _name;

        #endregion

        #region Member Variables - IEnemyTable Explicit Implementation

        /// <summary>
        /// This view wraps the live list, so edits made later through Enemies show through it;
        /// unlike Enemies, it does not create the list when the field is null.
        /// </summary>
        ReadOnlyCollection<EnemySummaryData> IEnemyTable.Enemies
        {
            get { return _enemies.AsReadOnly(); }
        }

        #endregion

        #region Public Properties


        public EnemyTableCategory Category
        {
            get { return _category; }
            set { _category = value; }
        }
        public List<EnemySummaryData> Enemies
        {
            // Creates the list on first access when serialization left it null, so callers always
            // receive a list they can add to.
            get { return _enemies ?? (_enemies = new List<EnemySummaryData>()); }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        #endregion
        public EditorData.IDataItem Copy()
        {
            EnemyTable enemyTable = ScriptableObject.CreateInstance<EnemyTable>();
            enemyTable._category = this._category;
            // The copy gets its own list, so adding or removing entries on one table leaves the
            // other unchanged; a null source list becomes an empty one.
            enemyTable._enemies = this._enemies == null ? new List<EnemySummaryData>() : new List<EnemySummaryData>(this._enemies);
            enemyTable._name = this._name;

            return enemyTable;
        }

    }
}
