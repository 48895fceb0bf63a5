/*
 * Runs one AI aim-then-confirm step as a short-lived component. StartAim checks its inputs, then a
 * coroutine tells the game state to aim the ability at the square, waits a delay that depends on
 * game speed, completes the aimed action, and removes the component. A null unit, ability or
 * square removes it at once without aiming.
 */
using SolroRel.Abilities;
using SolroRel.GridSystem;
using SolroRel.PlayerSettingsData;
using SolroRel.Units;
using UnityEngine;
using System.Collections;

namespace SolroRel.AI {
    /// <summary>
    /// AimedActionHandler is used for AI prior to confirming their targetAction and executing it.
    /// </summary>
    public class AimedActionHandler : MonoBehaviour {

        private const float DELAY_BEFORE_CONFIRM_NORMAL = 0.5f;
        private const float DELAY_BEFORE_CONFIRM_FAST = 0.15f;

        private void Awake() {
            useGUILayout = false;
        }

        public void StartAim(IUnitScript unit, IAbilityComponent ability, ISquareScript targetSquare) {
            if (unit == null || ability == null || targetSquare == null) {
                End();
                return;
            }
            Debug.Log("Handle Action for " + unit.Name + " of ability " + ability.AbilityName + " to square (" + targetSquare.GridPoint.x + ", " + targetSquare.GridPoint.y + ")");
            StartCoroutine(AimAndConfirm(unit, ability, targetSquare));
        }

        private IEnumerator AimAndConfirm(IUnitScript unit, IAbilityComponent ability, ISquareScript target) {
            GameController.Instance.GameStateCommands.AimAction(unit, ability, target);

            // Waits 0.5 seconds at Normal game speed and 0.15 seconds at any other speed.
            yield return new WaitForSeconds(GetDelayDuration());
            GameController.Instance.GameStateCommands.CompleteAimedAction(unit, ability, target);
            End();
        }

        private float GetDelayDuration() {
            if (PlayerSettings.GameSpeed == GameSpeed.Normal) {
                return DELAY_BEFORE_CONFIRM_NORMAL;
            }
            return DELAY_BEFORE_CONFIRM_FAST;
        }

        private void End() {
            // Removes only this component, not its GameObject, so each aim request needs a fresh
            // component.
            Destroy(this);
        }

    }
}
