/*
 * Collects the objective components placed under this object into a LevelObjectivesData snapshot
 * grouped by owner. It also relays objective state changes from those components to the
 * LevelObjectivesController found in the scene. GetTileObjectiveLists reads every
 * TileObjectiveScript child and sorts their data into hero, consul and neutral lists, alongside
 * the two default-condition flags. The Set* relays reach the controller only after Start has
 * looked it up; before that, or when the scene has no controller, they do nothing.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using SolroRel.TileObjectives.RuntimeClasses;
using SolroRel.InteractableObjects;
using Sirenix.OdinInspector;

namespace SolroRel.TileObjectives
{
    /// <summary>
    /// Awake, Start and OnDestroy also run in the editor, so the controller lookup happens there
    /// too, and the relays stay inert while no controller exists.
    /// </summary>
    [ExecuteInEditMode]
    public class LevelObjectivesScript : MonoBehaviour
    {
        /// <summary>
        /// Set once in Start by a scene-wide search and cleared in OnDestroy. Each relay tests it
        /// with Unity's bool conversion, which also treats a destroyed controller as absent.
        /// </summary>
        LevelObjectivesController _levelObjectivesController;

        [SerializeField, HideInInspector] private Transform _heroObjectiveRoot;

        [SerializeField, HideInInspector] private Transform _consulObjectiveRoot;
        
        [SerializeField, HideInInspector] private Transform _neutralObjectiveRoot;

        [SerializeField] private bool _defaultVictory = true;

        [SerializeField] private bool _defaultDefeat = true;
        
        
        // Use this for initialization
        private void Awake()
        {
            useGUILayout = false;
        }

        private void Start() 
        {
            _levelObjectivesController = FindObjectOfType<LevelObjectivesController>();
        }

        public LevelObjectivesData GetTileObjectiveLists()
        {            
            // Passing true includes children on inactive GameObjects, so disabled objectives are
            // still exported.
            var objectives = GetComponentsInChildren<TileObjectiveScript>(true);

            // Three separate passes over the same array. An objective whose owner is not Heroes,
            // Consul or None lands in no list, and the order within each list follows the
            // component search order.
            var heroes   = objectives.Where(item => item.ObjectiveOwner == Allegiance.Heroes).Select(item => item.GetTileObjectiveData()).ToList();
            var consuls  = objectives.Where(item => item.ObjectiveOwner == Allegiance.Consul).Select(item => item.GetTileObjectiveData()).ToList();
            var neutrals = objectives.Where(item => item.ObjectiveOwner == Allegiance.None).Select(item => item.GetTileObjectiveData()).ToList();

            return new LevelObjectivesData(_defaultVictory, _defaultDefeat, heroes, consuls, neutrals);
        }
              
        public void SetObjectiveAsActive(TileObjectiveScript objective)
        {
            if(_levelObjectivesController)
            {
                // The objective is passed on by its ObjectiveName alone, so the controller has to
                // resolve it by name.
                _levelObjectivesController.SetObjectiveAsActive(objective.ObjectiveName);
            }
        }

        public void SetObjectiveAsInactive(TileObjectiveScript objective)
        {
            if(_levelObjectivesController)
            {
                _levelObjectivesController.SetObjectiveAsInactive(objective.ObjectiveName);
            }
        }

        public void SetObjectiveAsCompleted(TileObjectiveScript objective)
        {
            if(_levelObjectivesController)
            {
                _levelObjectivesController.SetObjectiveAsCompleted(objective.ObjectiveName);
            }
        }

        public void SetObjectiveAsFailed(TileObjectiveScript objective)
        {
            if(_levelObjectivesController)
            {
                _levelObjectivesController.SetObjectiveAsFailed(objective.ObjectiveName);
            }
        }

        private void OnDestroy()
        {
            _levelObjectivesController = null;
        }
    }

    [Serializable]
    public class LevelObjectivesData
    {
        [SerializeField] private bool _defaultVictoryCondition = true;

        [SerializeField] private bool _defaultDefeatCondition = true;

        [SerializeField] private List<TileObjectiveData> _heroObjectives   = new List<TileObjectiveData>();

        [SerializeField] private List<TileObjectiveData> _consulObjectives = new List<TileObjectiveData>();
        
        [SerializeField] private List<TileObjectiveData> _neutralObjectives = new List<TileObjectiveData>();

        /// <summary>
        /// Leaves every field at its initializer: both flags true and three empty lists.
        /// </summary>
        public LevelObjectivesData(){}
        public LevelObjectivesData
        (
            bool defaultVictoryCondition, 
            bool defaultDefeatCondition, 
            List<TileObjectiveData> heroObjectives, 
            List<TileObjectiveData> consulObjectives, 
            List<TileObjectiveData> neutralObjectives
        ){
            _defaultVictoryCondition = defaultVictoryCondition;
            _defaultDefeatCondition = defaultDefeatCondition;
            // The lists are stored as given, not copied, so the caller and this object share them.
            _heroObjectives = heroObjectives;
            _consulObjectives = consulObjectives;
            _neutralObjectives = neutralObjectives;
        }

        public bool DefaultVictoryCondition
        {
            get { return _defaultVictoryCondition; }
        }

        public bool DefaultDefeatCondition
        {
            get { return _defaultDefeatCondition; }
        }
        
        public List<TileObjectiveData> HeroObjectives
        {
            get { return _heroObjectives; }
        }

        public List<TileObjectiveData> ConsulObjectives
        {
            get { return _consulObjectives; }
        }
        
        public List<TileObjectiveData> NeutralObjectives
        {
            get { return _neutralObjectives; }
        }

        public LevelObjectivesData Clone
        {
            get 
            {
                // Shallow copy: the list containers are new, so adding or removing entries on the
                // clone leaves the source intact, but the TileObjectiveData items are the same
                // instances.
                return new LevelObjectivesData
                (
                    _defaultVictoryCondition,
                    _defaultDefeatCondition,
                    new List<TileObjectiveData>(_heroObjectives),
                    new List<TileObjectiveData>(_consulObjectives),
                    new List<TileObjectiveData>(_neutralObjectives)
                );    
            }
        }
    }
}
