#region Header
using System;
using System.Collections.Generic;
using SolroRel.GridSystem;
using UnityEngine;
#endregion Header

/// <summary>
/// This Non-Monobehaivour Class file provides object that store 
/// threshold, chance, and action components.
/// The goal is to provide more setup options to SolroRel.Spawning.DynamicSpawner
/// instances in a data-driven constraint.
/// </summary>
namespace SolroRel.Spawning
{
    public class SpawnerThreshold
    {
        /// <summary>
        /// The darkness threshold to be applicable to spawn actions.
        /// </summary>
        protected int darknessPowerThreshold = 1;

        /// <summary>
        /// A percentage to spawn a positive result from applying its spawner actions.
        /// </summary>
        protected float chanceToSpawn = 1.0f;

        /// <summary>
        /// All the spawn actions that occur when the threshold is cleared.
        /// </summary>
        protected List<ISpawnerAction> spawnerActions = new List<ISpawnerAction>();

        #region IMPLEMENTATIONS
        #region CONSTRUCTORS

        /// <summary>
        /// Public, Constructor
        /// </summary>
        /// <param name="darknessPowerThreshold">An index to to apply spawning for a DynamicSpawner to spawn monsters</param>
        /// <param name="chanceToSpawn">Value between 0.0f and 1.0f to set spawn chance for this threshold</param>
        public SpawnerThreshold(int darknessPowerThreshold, float chanceToSpawn)
        {
            this.darknessPowerThreshold = darknessPowerThreshold;
            this.chanceToSpawn = chanceToSpawn;
        }
        #endregion CONSTRUCTORS

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Readonly Accessor; DarknessPowerThreshold
        /// </summary>
        public int DarknessPowerThreshold
        {
            get
            {
                return this.darknessPowerThreshold;
            }
        }

        /// <summary>
        /// Readonly Accessor; ChanceToSpawn
        /// </summary>
        public float ChanceToSpawn
        {
            get
            {
                return this.chanceToSpawn;
            }
        }

        /// <summary>
        /// Readonly Accessor; SpawnerActions
        /// </summary>
        public List<ISpawnerAction> SpawnerActions
        {
            get
            {
                return new List<ISpawnerAction>(this.spawnerActions);
            }
        }
        #endregion PUBLIC PROPERTIES

        #region PUBLIC FUNCTIONS

        /// <summary>
        /// Public, Void Method, Adds a new ISpawnerAction to the spawn action collection
        /// </summary>
        public void AddSpawnerAction(ISpawnerAction newSpawnerAction)
        {
            spawnerActions.Add(newSpawnerAction);
        }
        #endregion PUBLIC FUNCTIONS

        #endregion IMPLEMENTATIONS
    }
}
