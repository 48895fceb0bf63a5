/*
 * Abstract ScriptableObject base for unit assets that holds an identifier, a name and a summary.
 * The fields are protected so subclasses, such as EnemyUnitData in its Copy method, can set them
 * directly.
 */
using System;
using UnityEngine;

namespace Unit
{
    [Serializable]
    public abstract class UnitData : ScriptableObject, IUnitData
    {
        #region Member Variables

        [SerializeField]
        protected string _identifier;
        [SerializeField]
        protected string _name;
        [SerializeField]
        protected string _summary;

        #endregion

        #region Public Properties

        /// <summary>
        /// This is the value HeroRegistry compares, by exact string match, when it looks up a hero
        /// asset.
        /// </summary>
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
        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }

        #endregion
    }

}
