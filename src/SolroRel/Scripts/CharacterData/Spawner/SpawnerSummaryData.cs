/*
 * ScriptableObject asset storing a spawner's name and identifier, shared through the summary,
 * spawner and editor-unit interfaces.
 */
using System;
using UnityEngine;
using EditorData;
using Unit;

namespace CharacterData.Spawner
{
    /// <summary>
    /// Holds general data about a spawner.
    /// </summary>
    [Serializable]
    public class SpawnerSummaryData : ScriptableObject, IDataItem, ISummaryData, ISpawnerSummaryData, IEditorUnit
    {
        #region Member Variables

        [SerializeField]
        private string _name;
        [SerializeField]
        private string _identifier;

        #endregion

        #region Public Proeprties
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
        #endregion

        #region IDataItem Implentation

        /// <summary>
        /// Copying is not supported: every call throws InvalidOperationException instead of
        /// returning a duplicate.
        /// </summary>
        public IDataItem Copy()
        {
            throw new InvalidOperationException("This copy method should never be called. You do not call a copy on the spawner summary data.");
        }

        #endregion
    }
}
