/*
 * Listens to the shared CommunicationHub from Awake. Scene-state changes become one bool that is
 * true only in the hero-selection state, for listeners to turn interaction on or off. When a hero
 * leaves a quest, every HeroItem below this object whose hero identifier matches is told it was
 * removed.
 */
using System.Linq;
using GuildHall.Communications;
using GuildHall.HeroSelection;
using GuildHall.MetaStateData;
using GuildHall.Scene;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.UI;
using UnityEvent;

namespace GuildHall.Communications
{
    public class HeroSelectionCommunication : MonoBehaviour
    {
        [SerializeField]
        private BoolEvent _onCanvasGroupInteractable = new BoolEvent();

        private void Awake()
        {
            CommunicationHub.Instance.OnHeroRemovedFromQuest.AddListener(HeroRemovedFromQuest);
            CommunicationHub.Instance.OnMetaSceneStateChanged.AddListener(ChangeMetaSceneState);
        }

        private void ChangeMetaSceneState(MetaSceneState sceneState)
        {
            _onCanvasGroupInteractable.Invoke(sceneState == MetaSceneState.HeroSelection);
        }

        private void HeroRemovedFromQuest(HeroBuild hero)
        {
            // GetComponentsInChildren without arguments skips inactive objects, so HeroItems on
            // disabled objects are not notified.
            HeroItem[] heroItems = GetComponentsInChildren<HeroItem>();
            foreach (HeroItem heroToken in heroItems.Where(x => x.HeroBuild.HeroUnit.Identifier == hero.HeroUnit.Identifier))
            {
                heroToken.HeroRemovedExternally();
            }
        }
    }
}
