/*
 * Shows a hero's card image as a token, with a no-gear marker while the hero's level is zero or
 * below. The token fades to half opacity when the hero is not in the quest selection. Initialize
 * must run first: it stores the build and subscribes to the hub's hero added and removed events
 * and to the build's own updates, and OnDestroy releases these again.
 */
using DataStorage.Heroes;
using GuildHall.Communications;
using GuildHall.MetaStateData;
using GuildHall.QuestSelectionData;
using Loot;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.HeroBuilderHeroSelection
{
    public class HeroToken : UIBehaviour
    {
        [SerializeField]
        private CanvasGroup _canvasGroup;
        private HeroBuild _heroBuild;
        [SerializeField]
        private Image _heroImage;
        [SerializeField]
        private Image _heroNoGearImage;

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_heroBuild != null)
                _heroBuild.HeroBuildUpdated.RemoveListener(UpdateNoGearToken);
            // The hub may already be gone at teardown, so its listeners are removed only while an
            // instance exists.
            if (!CommunicationHub.InstanceIsNull)
            {
                CommunicationHub.Instance.OnHeroAddedToQuest.RemoveListener(HeroQuestUpdateCheck);
                CommunicationHub.Instance.OnHeroRemovedFromQuest.RemoveListener(HeroQuestUpdateCheck);
            }
        }

        public void HeroSelected()
        {
            MetaInformation.Instance.CurrentlySelectedHero = _heroBuild;
            // Passing null clears any highlighted item when this hero is picked.
            CommunicationHub.Instance.OnItemHighlighted.Invoke(null);
        }

        public void Initialize(HeroBuild heroBuild)
        {
            _heroBuild = heroBuild;
            _heroImage.sprite = heroBuild.HeroUnit.CharacterCardImage;
            _heroNoGearImage.gameObject.SetActive(heroBuild.HeroLevel <= 0);
            CommunicationHub.Instance.OnHeroAddedToQuest.AddListener(HeroQuestUpdateCheck);
            CommunicationHub.Instance.OnHeroRemovedFromQuest.AddListener(HeroQuestUpdateCheck);
            heroBuild.HeroBuildUpdated.AddListener(UpdateNoGearToken);
        }

        private void HeroQuestUpdateCheck(HeroBuild heroBuild)
        {
            // Heroes are matched by their unit Identifier, so events about other heroes leave this
            // token's alpha unchanged.
            if (heroBuild.HeroUnit.Identifier == _heroBuild.HeroUnit.Identifier)
                _canvasGroup.alpha = QuestSelectionInformation.Instance.SelectedHeroes.Contains(_heroBuild) ? 1 : 0.5f;
        }

        private void UpdateNoGearToken() { _heroNoGearImage.gameObject.SetActive(_heroBuild.HeroLevel <= 0); }
    }
}
