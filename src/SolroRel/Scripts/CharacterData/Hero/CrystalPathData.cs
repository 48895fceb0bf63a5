/*
 * Serializable crystal progression for one colour, pairing a CrystalColor with an ordered list of
 * level records. The list is offered for editing through CrystalLevelData and as a read-only
 * interface list through ICrystalPathData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CharacterData.Ability;
using CharacterData.Hero;
using SolroRel;
using UnityEngine;

namespace CharacterData.Hero
{
    [Serializable]
    public class CrystalPathData : ICrystalPathData
    {

        #region Member Variables

        [SerializeField]
        private CrystalColor _crystalColor;
        [SerializeField]
        private List<CrystalLevelData> _levelData;

        #endregion

        #region Member Variables - ICrystalPathData Explicit Implementation

        /// <summary>
        /// Copies every level entry into a new interface-typed list on each read, so a returned
        /// snapshot does not follow later changes to the backing list.
        /// </summary>
        ReadOnlyCollection<ICrystalLevelData> ICrystalPathData.CrystalLevelData
        {
            get
            {
                List<ICrystalLevelData> iCrystalLevelData = new List<ICrystalLevelData>();
                for (var i = 0; i < _levelData.Count; i++)
                {
                    iCrystalLevelData.Add(_levelData[i]);
                }
                return iCrystalLevelData.AsReadOnly();
            }
        }

        #endregion

        #region Public Properties

        public CrystalColor CrystalColor
        {
            get { return _crystalColor; }
            set { _crystalColor = value; }
        }
        /// <summary>
        /// Lazily creates the backing list, so levels can be added to a path that was never filled
        /// in.
        /// </summary>
        public List<CrystalLevelData> CrystalLevelData
        {
            get
            {
                // Need to do this so I can delete in the inspector. The inspector will keep this value in memory, but it will not create a new instance.
                if (_levelData == null)
                {
                    _levelData = new List<CrystalLevelData>();
                }
                return _levelData;
            }
        }

        #endregion

    }

}
