/*
 * Relays hub events to this component's inspector-wired events. Equipping an item, unequipping one
 * and selecting a hero all become one parameterless update event. Meta scene state changes become
 * a bool that is true only in the hero builder state.
 */
namespace GuildHall.Communications
{
    using GuildHall.Scene;
    using ReusableScripts.MonoBehaviours;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEvent;
    using Loot;

    public class HeroInformationCommunication : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent _onHeroInformationUpdated;

        [SerializeField]
        private BoolEvent _onCanvasGroupInteractable = new BoolEvent();

        private void Awake()
        {
            // The item argument is discarded, so listeners of the update event receive no payload.
            // Subscriptions are made once, in Awake.
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnHeroItemEquipped.AddListener((LootItemData _) => this._onHeroInformationUpdated.Invoke());
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnHeroItemUnequipped.AddListener((LootItemData _) => this._onHeroInformationUpdated.Invoke());
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnHeroSelected.AddListener((MetaStateData.HeroBuild _) => this._onHeroInformationUpdated.Invoke());
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnMetaSceneStateChanged.AddListener(this.ChangeMetaSceneState);
        }

        private void ChangeMetaSceneState(MetaSceneState sceneState)
        {
            this._onCanvasGroupInteractable.Invoke(sceneState == MetaSceneState.HeroBuilder);
        }
    }
}
