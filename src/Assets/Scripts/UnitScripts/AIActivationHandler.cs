/*
 * Abstract base for components that run an AI unit's turn during the primary activation phase.
 * Subclasses expose the target they act on and implement starting, continuing, stepping through
 * action sequences, and ending an activation.
 */
using UnityEngine;
using SolroRel.GameStates;
using SolroRel.Units;

namespace SolroRel.AI
{
    public abstract class AIActivationHandler : MonoBehaviour
    {
        #region Properties and Variables
        public abstract ICombatObject HandlerTarget { get; }
        /// <summary>
        /// Nothing here assigns this field. Subclasses receive the phase in StartActivation and
        /// must store it themselves.
        /// </summary>
        protected PrimaryActivationPhase gameState;


        public abstract void StartActivation(PrimaryActivationPhase gameState);
        public abstract void ContinueActivation();
        public abstract void ContinueActionSequence(int actionSequenceIndex);
        public abstract void EndActivation();
        #endregion

        #region Unity Specific Methods
        private void Awake()
        {
            useGUILayout = false;
        }
        #endregion
    }
}
