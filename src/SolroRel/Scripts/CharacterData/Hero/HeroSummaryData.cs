/*
 * ScriptableObject asset carrying a hero's identifying strings: a default name, an editor name, a
 * display name and an identifier. These are shared through the summary and editor-unit interfaces.
 */
using System;
using EditorData;
using SolroRel.Units;
using UnityEngine;
using Unit;

namespace CharacterData.Hero
{
    [Serializable]
    public class HeroSummaryData : ScriptableObject, IDataItem, IHeroSummaryData, IEditorUnit
    {
        [SerializeField]
        private string _defaultName;
        [SerializeField]
        private string _editorName;
        [SerializeField]
        private string _identifier;
        [SerializeField]
        private string _name;

        #region Public Properties

        public string DefaultName
        {
            get { return _defaultName; }
            set { _defaultName = value; }
        }
        public string EditorName
        {
            get { return _editorName; }
            set { _editorName = value; }
        }
        public string Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        #endregion

        #region IDataItem Implementation

        /// <summary>
        /// Copying is refused: every call throws InvalidOperationException, so code that duplicates
        /// data items generically must not pass this type in.
        /// </summary>
        public IDataItem Copy()
        {
            throw new InvalidOperationException("This function on this object should never be called! You can not make a copy of an hero summary data file.");
        }

        #endregion

    }

}
