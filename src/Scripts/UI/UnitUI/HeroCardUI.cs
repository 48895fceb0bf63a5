using System.Collections;
using System.Linq;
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
    /// The card of a hero on the field: docked in the row along the bottom of the screen, it rises into
    /// full view while its hero is active, selected or moused over, and shows the hero's stats, equipment,
    /// assigned die and status effects.
    /// </summary>
    public class HeroCardUI : UICardScript
    {
        private const float FULL_VIEW_RAISE = 78.0f;
        private const float ANIM_TIME = 0.2f;

        private IUnitScript _unit;

        private AudioEvent _extendAudioEvent;
        private AudioEvent _retractAudioEvent;

        private int _targetSiblingIndex;

        public override ICombatObject CombatObject => _unit;

        public void Setup(IUnitScript unit, CardManager cardManager, AudioEvent extendAudioEvent, AudioEvent retractAudioEvent)
        {
            _unit = unit;
            this.cardManager = cardManager;
            _extendAudioEvent = extendAudioEvent;
            _retractAudioEvent = retractAudioEvent;

            name = $"Hero Card - {unit.Name}";

            SetCardData();

            _unit.OnStatsChanged += UpdateUIElements;
            _unit.OnUnitDied += HeroHasDied;
            _unit.OnUnitWasRemoved += HeroWasRemoved;
            _unit.OnSetActive += OnUnitSetActive;
            _unit.OnMouseOver += OnMouseOverUnit;
            _unit.OnSelected += OnSelectedUnit;

            AddPointerEvents();
            UpdateUIElements();
        }

        // The hero's base data and equipment come from its entry in the adventure's party,
        // or from the hero registry when the party does not hold it.
        private void SetCardData()
        {
            GameHeroData heroData = null;

            if (AdventureManager.Instance)
            {
                cardManager.DifficultySetting = AdventureManager.Instance.DifficultySetting;
                heroData = AdventureManager.Instance.AllHeroes.FirstOrDefault(hero => hero.BaseHeroData.Identifier == _unit.UniqueID);
            }

            if (heroData == null)
            {
                cardManager.UnitData = HeroUnitAssetRegistry.Instance.GetUnitData(_unit.UniqueID) as global::Unit.UnitData;
                return;
            }

            cardManager.UnitData = heroData.BaseHeroData as global::Unit.UnitData;
            cardManager.CrystalItem = heroData.CrystalItemData;
            cardManager.WeaponItem = heroData.WeaponItemData;
            cardManager.ArmorItem = heroData.ArmorItemData;
            cardManager.TrinketItem = heroData.TrinketItemData;
        }

        public override void UpdateUIElements()
        {
            if (_unit == null)
            {
                return;
            }

            cardManager.CurrentHealth = _unit.CurrentHealth;
            cardManager.CurrentArmor = _unit.CurrentArmor;

            if (_unit.ShowAssignedDice)
            {
                cardManager.AssignedDieFace = _unit.AssignedDice;
            }

            UpdateStatusEffectsDisplay(_unit.Status.GetVisibleEffects());
        }

        // A fallen hero keeps its card in the row, greyed out, until the hero is taken off the board
        protected void HeroHasDied()
        {
            _unit.OnStatsChanged -= UpdateUIElements;
            _unit.OnUnitDied -= HeroHasDied;
            _unit.OnSetActive -= OnUnitSetActive;
            _unit.OnMouseOver -= OnMouseOverUnit;
            _unit.OnSelected -= OnSelectedUnit;

            SetToDeadState(false);
        }

        protected void HeroWasRemoved()
        {
            _unit.OnStatsChanged -= UpdateUIElements;
            _unit.OnUnitDied -= HeroHasDied;
            _unit.OnUnitWasRemoved -= HeroWasRemoved;
            _unit.OnSetActive -= OnUnitSetActive;
            _unit.OnMouseOver -= OnMouseOverUnit;
            _unit.OnSelected -= OnSelectedUnit;

            SetToDeadState(true);
        }

        // Hero cards rise straight up from their docked place in the row.
        public override void SetDockedPosition(Vector2 dockedPosition)
        {
            this.dockedPosition = dockedPosition;
            fullViewPosition = new Vector2(dockedPosition.x, dockedPosition.y + FULL_VIEW_RAISE);

            rectTransform.anchoredPosition = currentState == CardAnimState.FullView ? fullViewPosition : dockedPosition;
            UpdateState();
        }

        public override void SetFullViewPosition(Vector2 fullViewPosition)
        {
            this.fullViewPosition = fullViewPosition;
        }

        // The place this card takes among the docked cards; a card in full view is drawn above them all.
        public void SetTargetSiblingIndex(int siblingIndex)
        {
            _targetSiblingIndex = siblingIndex;

            if (currentState == CardAnimState.Docked)
            {
                rectTransform.SetSiblingIndex(_targetSiblingIndex);
            }
        }

        protected override IEnumerator AnimateToDockedState()
        {
            if (currentState == CardAnimState.Docked || currentState == CardAnimState.Moving)
            {
                yield break;
            }

            currentState = CardAnimState.Moving;

            AudioController.Instance.PlayAudioEvent(_retractAudioEvent);

            Animate.AnchoredPosition(rectTransform, dockedPosition, ANIM_TIME);

            yield return new WaitForSeconds(ANIM_TIME);

            rectTransform.anchoredPosition = dockedPosition;
            rectTransform.SetSiblingIndex(_targetSiblingIndex);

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

            rectTransform.SetAsLastSibling();

            AudioController.Instance.PlayAudioEvent(_extendAudioEvent);

            Animate.AnchoredPosition(rectTransform, fullViewPosition, ANIM_TIME);

            yield return new WaitForSeconds(ANIM_TIME);

            rectTransform.anchoredPosition = fullViewPosition;

            currentState = CardAnimState.FullView;

            UpdateState();
        }
    }
}
