/*
 * Runs a spawn point's AI turn as a component. StartActivation takes the next combat object from
 * the turn order and, if it is a spawn point, passes it with the phase to SpawnPointController.
 * Otherwise the component ends at once and removes itself. The continue calls only log warnings.
 */
using SolroRel.GameStates;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.AI
{
    public class AISpawnPointActivation : AIActivationHandler
    {
        protected ISpawnPoint spawnPoint;

        public override ICombatObject HandlerTarget { get { return spawnPoint; } }

        private void Awake()
        {
            // Skips Unity's GUI layout pass for this component.
            useGUILayout = false;
        }

        public override void StartActivation(PrimaryActivationPhase gameState)
        {
            this.gameState = gameState;

            // The as cast yields null when the next object is not a spawn point, which routes
            // control to EndActivation.
            ISpawnPoint spawnPoint = TurnOrder.Instance.GetNextCombatObjectToActivate() as ISpawnPoint;

            if (spawnPoint != null)
            {
                SpawnPointController.ActivateASpawnPoint(spawnPoint, gameState);
            }
            else
            {
                EndActivation();
            }
        }

        public override void ContinueActivation()
        {
            Debug.LogWarning(string.Format("AISpawnPointActivation.ContinueActivation(): Warning, spawn points have no logic to continue activation."));
        }

        public override void ContinueActionSequence(int actionSequenceIndex)
        {
            Debug.LogWarning(string.Format("AISpawnPointActivation.ContinueActionSequence(): Warning, spawn points have no logic to continue action sequence."));
        }

        public override void EndActivation()
        {
            DestroySelf();
        }

        private void DestroySelf()
        {
            spawnPoint = null;
            // Removes only this component, not its GameObject, and Unity applies it at the end of
            // the frame.
            Destroy(this);
        }
    }
}
