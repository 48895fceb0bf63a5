/*
 * Links one monster unit to a card manager and moves the card between a docked spot and a
 * full-view spot. Setup fills the manager from the enemy registry, subscribes this card to six
 * unit events and pushes the first stats, and each stat change pushes them again. The two
 * coroutines override the base card's state animations. Each refuses to start while the card is
 * already at its target or still moving, so a second request during an animation is dropped, not
 * queued.
 */
using System.Collections;
using SolroRel.Adventures;
using SolroRel.SFX;
using SolroRel.Units;
using UnitCard.Data;
using Unit.Registry;
using Selvefen.Animation;
using UnityEngine;

namespace SolroRel.UI.UnitUI
{
    /// <summary>
    /// The card of a monster on the field: hidden off the right edge of the screen, it slides and fades into
    /// view while its monster is active, selected or moused over, and shows the monster's stats, assigned die
    /// and status effects.
    /// </summary>
    public class MonsterCardUI : UICardScript
    {
        private IUnitScript _unit;

        private AudioEvent _displayAudioEvent;

        public override ICombatObject CombatObject => _unit;

        public void Setup(IUnitScript unit, CardManager cardManager, AudioEvent displayAudioEvent)
        {
            _unit = unit;
            this.cardManager = cardManager;
            _displayAudioEvent = displayAudioEvent;

            name = $"Monster Card - {unit.Name}";

            // The difficulty is copied only when an adventure manager exists; otherwise the card
            // manager keeps the difficulty it already had.
            if (AdventureManager.Instance)
            {
                this.cardManager.DifficultySetting = AdventureManager.Instance.DifficultySetting;
            }
            // The unit data is looked up by the unit's UniqueID; the as cast leaves it null if the
            // registry entry is not a Unit.UnitData.
            this.cardManager.UnitData = EnemyUnitAssetRegistry.Instance.GetUnitData(unit.UniqueID) as global::Unit.UnitData;

            _unit.OnStatsChanged += UpdateUIElements;
            _unit.OnUnitDied += MonsterHasDied;
            // Death and removal go to the same handler, so a monster card ends in the removed dead
            // state either way.
            _unit.OnUnitWasRemoved += MonsterHasDied;
            _unit.OnSetActive += OnUnitSetActive;
            _unit.OnMouseOver += OnMouseOverUnit;
            _unit.OnSelected += OnSelectedUnit;

            AddPointerEvents();
            UpdateUIElements();
        }

        public override void UpdateUIElements()
        {
            if (_unit == null)
            {
                return;
            }

            cardManager.CurrentHealth = _unit.CurrentHealth;
            cardManager.CurrentArmor = _unit.CurrentArmor;

            // The die face is written only while the unit shows it; otherwise the manager keeps
            // the last face it was given.
            if (_unit.ShowAssignedDice)
            {
                cardManager.AssignedDieFace = _unit.AssignedDice;
            }

            UpdateStatusEffectsDisplay(_unit.Status.GetVisibleEffects());
        }

        protected void MonsterHasDied()
        {
            // Unhooks every event that Setup hooked, both death and removal included, so whichever
            // of the two fires first, the other no longer reaches this card.
            _unit.OnStatsChanged -= UpdateUIElements;
            _unit.OnUnitDied -= MonsterHasDied;
            _unit.OnUnitWasRemoved -= MonsterHasDied;
            _unit.OnSetActive -= OnUnitSetActive;
            _unit.OnMouseOver -= OnMouseOverUnit;
            _unit.OnSelected -= OnSelectedUnit;

            SetToDeadState(true);
        }

        public override void SetDockedPosition(Vector2 dockedPosition)
        {
            this.dockedPosition = dockedPosition;
            // The card snaps to its new docked spot at once, and the full-view spot is left alone
            // because SetFullViewPosition sets it separately.
            rectTransform.anchoredPosition = dockedPosition;
            UpdateState();
        }

        public override void SetFullViewPosition(Vector2 fullViewPosition)
        {
            this.fullViewPosition = fullViewPosition;
        }

        protected override IEnumerator AnimateToDockedState()
        {
            if (currentState == CardAnimState.Docked || currentState == CardAnimState.Moving)
            {
                yield break;
            }

            currentState = CardAnimState.Moving;

            // Hiding takes 0.26 seconds, a little longer than the 0.2 seconds used to show the
            // card, and it plays no sound.
            float animTime = 0.26f;

            Animate.Alpha(canvasGroup, 0, animTime);
            Animate.AnchoredPosition(rectTransform, dockedPosition, animTime);

            // The state stays Moving until the wait ends, which blocks any other transition. The
            // position is then set exactly in case the tween stopped short.
            yield return new WaitForSeconds(animTime);

            rectTransform.anchoredPosition = dockedPosition;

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
            // Making this card the last sibling draws it above the other cards while it is shown.
            rectTransform.SetAsLastSibling();

            AudioController.Instance.PlayAudioEvent(_displayAudioEvent);

            Animate.Alpha(canvasGroup, 1, animTime);
            Animate.AnchoredPosition(rectTransform, fullViewPosition, animTime);

            yield return new WaitForSeconds(animTime);

            rectTransform.anchoredPosition = fullViewPosition;

            currentState = CardAnimState.FullView;

            UpdateState();
        }
    }
}
