/*
 * Holds the Unity-serialized definition of a spawner unit: combat numbers, card art, a prefab, an
 * enemy table, portraits, and lists of darkness meter actions and die faces. The class is a
 * ScriptableObject, since Copy builds it with ScriptableObject.CreateInstance, so Unity's
 * serializer fills its private fields and plain get/set properties expose them. The list getters
 * and the public Portraits getter create empty instances on first read, so callers never get null
 * through them. Copy builds a separate instance. Several interfaces are satisfied by explicit
 * members that forward to the same fields.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EditorData;
using SolroRel;
using UnityEngine;

namespace CharacterData.Spawner
{
    [System.Serializable]
    public class SpawnerUnitData : Unit.UnitData, IDataItem, IEditorUnit, Unit.IUnitData, ISpawnerUnitData
    {
        #region Unity Serialized Variables

        [UnityEngine.SerializeField]
        private int _armor;

        [UnityEngine.SerializeField]
        private UnityEngine.Sprite _cardImage;

        [UnityEngine.SerializeField]
        private UnityEngine.Sprite _cardImageBackground;

        /// <summary>
        /// Can be null after creation or deserialization, so read it through DarknessMeterActions,
        /// which stores an empty list on first access.
        /// </summary>
        [UnityEngine.SerializeField]
        private List<DarknessMeterAction> _darknessMeterActions;

        [UnityEngine.SerializeField]
        private List<ActionDiceFace> _dieFaces;

        [UnityEngine.SerializeField]
        private EnemyTable _enemyList;

        [UnityEngine.SerializeField]
        private int _health;

        [UnityEngine.SerializeField]
        private CharacterPortraits _portraits;

        [UnityEngine.SerializeField]
        private int _powerRate;

        [UnityEngine.SerializeField]
        private bool _isPreSpawner;

        [UnityEngine.SerializeField]
        private int _skullPowerRate;

        [UnityEngine.SerializeField]
        private int _startingPower;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _prefab;

        #endregion Unity Serialized Variables

        /// <summary>
        /// Explicit interface view of the enemy table that returns the stored EnemyTable as
        /// IEnemyTable and puts nothing in place of null.
        /// </summary>
        IEnemyTable ISpawnerUnitData.EnemyTable
        {
            get
            {
                return _enemyList;
            }
        }

        /// <summary>
        /// Unlike the public Portraits property, this returns the field as it is, so callers using
        /// ISpawnerUnitData can get null when no portraits were assigned.
        /// </summary>
        ICharacterPortraits ISpawnerUnitData.Portraits
        {
            get
            {
                return _portraits;
            }
        }

        public int SkullPowerRate
        {
            get { return _skullPowerRate; }
            set { _skullPowerRate = value; }
        }

        public List<DarknessMeterAction> DarknessMeterActions
        {
            // The null-coalescing assignment creates and stores an empty list only once, so every
            // later read and edit works on that same list instance.
            get { return _darknessMeterActions ?? (_darknessMeterActions = new List<DarknessMeterAction>()); }
        }

        public List<ActionDiceFace> DieFaces
        {
            get
            {
                if (_dieFaces == null)
                {
                    _dieFaces = new List<ActionDiceFace>();
                }

                return _dieFaces;
            }
        }

        public EnemyTable EnemyTable
        {
            get { return _enemyList; }
            set { _enemyList = value; }
        }

        public CharacterPortraits Portraits
        {
            get
            {
                if (_portraits == null)
                {
                    _portraits = new CharacterPortraits();
                }

                return _portraits;
            }
            set { _portraits = value; }
        }

        /// <summary>
        /// Carries every serialized value over to a new ScriptableObject instance. Numbers, flags
        /// and asset references (sprites, prefab, enemy table, portraits) are shared with the
        /// source. The two lists are new List objects that hold the same elements, so adding or
        /// removing entries in the copy leaves the source's lists unchanged.
        /// </summary>
        public IDataItem Copy()
        {
            SpawnerUnitData data = ScriptableObject.CreateInstance<SpawnerUnitData>();

            data._armor = _armor;
            data._cardImage = _cardImage;
            data._cardImageBackground = _cardImageBackground;
            data._enemyList = _enemyList;
            data._health = _health;
            data._isPreSpawner = _isPreSpawner;
            // _name is declared on the base class and carries the unit's name into the copy.
            data._name = _name;
            data._portraits = _portraits;
            data._prefab = _prefab;
            data._startingPower = _startingPower;
            data._darknessMeterActions = new List<DarknessMeterAction>(_darknessMeterActions);
            data._powerRate = _powerRate;
            // DieFaces goes through the lazy getter, so if the source's die face list was null, an
            // empty list is stored on the source before it is copied.
            data._dieFaces = new List<ActionDiceFace>(DieFaces);
            data._skullPowerRate = _skullPowerRate;

            return data;
        }

        public int PowerRate
        {
            get { return _powerRate; }
            set { _powerRate = value; }
        }

        public int Armor
        {
            get
            {
                return _armor;
            }
            set
            {
                _armor = value;
            }
        }

        public Sprite CardImage
        {
            get
            {
                return _cardImage;
            }
            set
            {
                _cardImage = value;
            }
        }

        public Sprite CardImageBackground
        {
            get
            {
                return _cardImageBackground;
            }
            set
            {
                _cardImageBackground = value;
            }
        }

        /// <summary>
        /// Wraps the live list returned by DarknessMeterActions, so later additions to that list
        /// show through this read-only view.
        /// </summary>
        public ReadOnlyCollection<DarknessMeterAction> DarknessMeterActionsList
        {
            get
            {
                return DarknessMeterActions.AsReadOnly();
            }
        }

        public int Health
        {
            get
            {
                return _health;
            }
            set
            {
                _health = value;
            }
        }

        public bool IsPreSpawner
        {
            get
            {
                return _isPreSpawner;
            }
            set
            {
                _isPreSpawner = value;
            }
        }

        public GameObject Prefab
        {
            get
            {
                return _prefab;
            }
            set
            {
                _prefab = value;
            }
        }

        public int StartingPower
        {
            get
            {
                return _startingPower;
            }
            set
            {
                _startingPower = value;
            }
        }

        /// <summary>
        /// The explicit IEditorUnit and IDataItem members all forward to the inherited Identifier
        /// and Name, so setting the name through either interface changes the same value.
        /// </summary>
        string IEditorUnit.Identifier
        {
            get { return Identifier; }
            set
            {
                Identifier = value;
            }
        }

        string IEditorUnit.Name
        {
            get { return Name; }
            set
            {
                Name = value;
            }
        }

        string IDataItem.Name
        {
            get { return Name; }
            set
            {
                Name = value;
            }
        }
    }
}
