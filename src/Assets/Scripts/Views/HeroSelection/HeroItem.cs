/*
 * Drives a hero card in the selection list. Initialize binds the card to a HeroBuild. Each later
 * update of that build is re-broadcast through _heroBuildUpdated, and a no-gear warning shows
 * whenever the hero's level is zero or below. A left click makes the hero the current one and
 * tries to add it to the quest, a right click takes it out again, and _onHeroSelect reports the
 * result as true or false.
 */
using DataStorage.Heroes;
using Extensions;
using GuildHall.Communications;
using GuildHall.HeroSelection;
using GuildHall.MetaStateData;
using GuildHall.QuestSelectionData;
using GuildHall.Scene;
using Meta.MetaInformation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEvent;

namespace GuildHall.HeroSelection
{
    public class HeroItem : UIBehaviour, IPointerClickHandler
    {
        private HeroBuild _heroBuild;
        [SerializeField]
        private GameObject _noGearWarning;

        [SerializeField] private HeroBuildEvent _heroBuildUpdated = new HeroBuildEvent();
        [SerializeField] private BoolEvent _onHeroSelect = new BoolEvent();

        public HeroBuild HeroBuild { get { return _heroBuild; } }


        /// <summary>
        /// Only raises the deselected event and leaves the quest selection untouched.
        /// </summary>
        public void HeroRemovedExternally()
        {
            _onHeroSelect.Invoke(false);
        }

        public void Initialize(HeroBuild heroBuild)
        {
            // Unsubscribing from the previous build lets one card be re-initialized with another
            // hero without the old build still updating it.
            if (_heroBuild != null)
                _heroBuild.HeroBuildUpdated.RemoveListener(OnHeroBuildUpdated);

            _heroBuild = heroBuild;

            heroBuild.HeroBuildUpdated.AddListener(OnHeroBuildUpdated);

            TurnOnNoGearWarning(_heroBuild.HeroLevel <= 0);
            // Listeners receive the new build right away instead of waiting for its first update.
            _heroBuildUpdated.Invoke(heroBuild);
        }

        private void OnHeroBuildUpdated()
        {
            _heroBuildUpdated.Invoke(_heroBuild);
            TurnOnNoGearWarning(_heroBuild.HeroLevel <= 0);
        }

        protected override void OnDestroy()
        {
            if (_heroBuild != null)
                _heroBuild.HeroBuildUpdated.RemoveListener(OnHeroBuildUpdated);
            base.OnDestroy();
        }

        private void RemoveHero()
        {
            // Right-clicking a hero that is not in the quest does nothing, so no deselect event is
            // raised for it.
            if (!QuestSelectionInformation.Instance.HeroIsSelected(_heroBuild))
                return;

            QuestSelectionInformation.Instance.RemoveSelectedHero(_heroBuild);
            _onHeroSelect.Invoke(false);
        }

        private void SelectHero()
        {
            // The hero becomes the current one even when the quest cannot take it, so the card
            // still selects it as the target for equipping items.
            MetaInformation.Instance.CurrentlySelectedHero = _heroBuild;

            if (!QuestSelectionInformation.Instance.CanAddSelectedHero(_heroBuild))
                return;

            QuestSelectionInformation.Instance.AddSelectedHero(_heroBuild);
            _onHeroSelect.Invoke(true);
            // Passing null clears any highlighted item once a hero joins the quest.
            CommunicationHub.Instance.OnItemHighlighted.Invoke(null);
        }

        private void TurnOnNoGearWarning(bool turnOn)
        {
            _noGearWarning.SetActive(turnOn);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            switch (eventData.button)
            {
                case PointerEventData.InputButton.Left:
                    SelectHero();
                    break;
                case PointerEventData.InputButton.Right:
                    RemoveHero();
                    break;
                case PointerEventData.InputButton.Middle:
                    break;
            }
        }
    }
}
