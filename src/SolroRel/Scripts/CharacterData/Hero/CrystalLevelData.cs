using System;
using System.Collections.Generic;
using CharacterData.Ability;
using SolroRel;
using UnityEngine;
using System.Collections.ObjectModel;

namespace CharacterData.Hero
{
    [Serializable]
    public class CrystalLevelData : ICrystalLevelData
    {
        #region Member Variables

        [SerializeField]
        private List<AbilityData> _abilities;
        [SerializeField]
        private int _armor;
        [SerializeField]
        private List<ActionDiceFace> _dieFaces;
        [SerializeField]
        private int _health;
        [SerializeField]
        private int _level;
        [SerializeField]
        private int _movement;

        #endregion

        #region Member Variables - ICrystalLevelData Explicit Implementation

        ReadOnlyCollection<IAbilityData> ICrystalLevelData.Abilities
        {
            get
            {
                List<IAbilityData> iAbilityList = new List<IAbilityData>();
                for (var i = 0; i < _abilities.Count; i++)
                {
                    iAbilityList.Add(_abilities[i]);
                }

                return iAbilityList.AsReadOnly();
            }
        }
        ReadOnlyCollection<ActionDiceFace> ICrystalLevelData.DieFaces
        {
            get { return _dieFaces.AsReadOnly(); }
        }

        #endregion

        #region Public Properties

        public List<AbilityData> Abilities
        {
            get
            {
                // Need to do this so I can delete in the inspector. The inspector will keep this value in memory, but it will not create a new instance.
                if (_abilities == null)
                {
                    _abilities = new List<AbilityData>();
                }
                return _abilities;
            }
        }
        public int Armor
        {
            get { return _armor; }
            set { _armor = value; }
        }
        public List<ActionDiceFace> DieFaces
        {
            get
            {
                // Need to do this so I can delete in the inspector. The inspector will keep this value in memory, but it will not create a new instance.
                if (_dieFaces == null)
                {
                    _dieFaces = new List<ActionDiceFace>();
                }
                return _dieFaces;
            }
        }
        public int Health
        {
            get { return _health; }
            set { _health = value; }
        }
        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }
        public int Movement
        {
            get { return _movement; }
            set { _movement = value; }
        }

        #endregion

    }

}
