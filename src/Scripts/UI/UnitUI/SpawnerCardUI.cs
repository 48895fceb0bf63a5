/*
 * Shows a spawn point as a UI card. Setup binds the card to a spawn point and its card manager and
 * subscribes to the spawn point's events. Stat changes then push health, armor, the die face and
 * visible status effects into the card manager. When the spawn point dies or is removed, the same
 * handlers are unsubscribed and the card goes to its dead state. Two coroutines move the card
 * between a docked and a full-view position by fading its canvas group, and the Moving state stops
 * any new transition from starting until the current one ends.
 */
using System.Collections;
using SolroRel.Units;
using TMPro;
using UnitCard.Data;
using Selvefen.Animation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SolroRel.UI.UnitUI
{
    public class SpawnerCardUI : UICardScript
    {
        private ISpawnPoint _spawnPoint;

        public override ICombatObject CombatObject => _spawnPoint;

        public void Setup(ISpawnPoint spawnPoint, CardManager cardManager)
        {
            _spawnPoint = spawnPoint;
            this.cardManager = cardManager;

            name = $"Spawner Card - {spawnPoint.Name}";

            // The "as" cast leaves UnitData null when BaseUnitData is not a global Unit.UnitData.
            this.cardManager.UnitData = spawnPoint.BaseUnitData as global::Unit.UnitData;

            _spawnPoint.OnStatsChanged += UpdateUIElements;
            _spawnPoint.OnUnitDied += SpawnerHasDied;
            _spawnPoint.OnUnitWasRemoved += SpawnerHasDied;
            _spawnPoint.OnMouseOver += OnMouseOverUnit;
            _spawnPoint.OnSelected += OnSelectedUnit;

            AddPointerEvents();
            // Fills the card with the current values right away instead of waiting for the first
            // OnStatsChanged.
            UpdateUIElements();
        }

        public override void UpdateUIElements()
        {
            if (_spawnPoint == null)
            {
                return;
            }

            cardManager.CurrentHealth = _spawnPoint.CurrentHealth;
            cardManager.CurrentArmor = _spawnPoint.CurrentArmor;

            // When ShowAssignedDice is false, AssignedDieFace is left untouched, so the card keeps
            // the face it last had.
            if (_spawnPoint.ShowAssignedDice)
            {
                cardManager.AssignedDieFace = _spawnPoint.AssignedDice;
            }

            UpdateStatusEffectsDisplay(_spawnPoint.Status.GetVisibleEffects());
        }

        /// <summary>
        /// Handles both death and removal by removing the five handlers that Setup added, so the
        /// spawn point no longer drives this card. If both events fire, the second call finds
        /// nothing to remove and sets the dead state again.
        /// </summary>
        protected void SpawnerHasDied()
        {
            _spawnPoint.OnStatsChanged -= UpdateUIElements;
            _spawnPoint.OnUnitDied -= SpawnerHasDied;
            _spawnPoint.OnUnitWasRemoved -= SpawnerHasDied;
            _spawnPoint.OnMouseOver -= OnMouseOverUnit;
            _spawnPoint.OnSelected -= OnSelectedUnit;

            SetToDeadState(true);
        }

        public override void SetDockedPosition(Vector2 dockedPosition)
        {
            this.dockedPosition = dockedPosition;
            // Docking is applied at once, without animation.
            rectTransform.anchoredPosition = dockedPosition;
            UpdateState();
        }

        public override void SetFullViewPosition(Vector2 fullViewPosition)
        {
            // Only stored here; AnimateToFullViewState moves the card there.
            this.fullViewPosition = fullViewPosition;
        }

        protected override IEnumerator AnimateToDockedState()
        {
            if (currentState == CardAnimState.Docked || currentState == CardAnimState.Moving)
            {
                yield break;
            }

            currentState = CardAnimState.Moving;

            float animTime = 0.26f;

            // Fades out first and moves only after the wait, so the jump back to the dock happens
            // while the card is invisible.
            Animate.Alpha(canvasGroup, 0, animTime);

            yield return new WaitForSeconds(animTime);

            rectTransform.localPosition = dockedPosition;

            currentState = CardAnimState.Docked;

			UpdateState();
		}

        protected override IEnumerator AnimateToFullViewState()
        {
            if (currentState == CardAnimState.FullView || currentState == CardAnimState.Moving)
            {
                yield break;
            }

            currentState = CardAnimState.Moving;

            float animTime = 0.2f;
            // Moves before fading in, and the sibling change draws the card above its siblings.
            rectTransform.localPosition = fullViewPosition;
            rectTransform.SetAsLastSibling();

            Animate.Alpha(canvasGroup, 1, animTime);

            yield return new WaitForSeconds(animTime);

            currentState = CardAnimState.FullView;

			UpdateState();
		}
    }
}
