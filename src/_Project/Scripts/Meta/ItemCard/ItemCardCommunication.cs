/*
 * Singleton that connects the card's CardManager to CommunicationHub. Highlighted items go to
 * UpdateLootItem, which fades the card out or in. Meta scene state changes become a bool event
 * that is true only for HeroBuilder. DisplayItem sets the item directly and skips the fade.
 */
using UnityEvent;
using GuildHall.Communications;
using Loot;
using ReusableScripts.MonoBehaviours;
using GuildHall.ItemCard;
using GuildHall.Scene;
using UnityEngine;

namespace GuildHall.Communications
{
    [RequireComponent(typeof(CardManager))]
    public class ItemCardCommunication : SingletonMonoBehaviour<ItemCardCommunication>
    {
        private CardManager _cardManager;

        [SerializeField]
        private BoolEvent _onCanvasGroupInteractable = new BoolEvent();

        protected override void AdvancedAwake()
        {
            base.AdvancedAwake();
            // This must be cached before the next line, which subscribes a method of this same
            // CardManager.
            _cardManager = GetComponent<CardManager>();

            // Subscribing to the Communication Hub's On Highlighted
            CommunicationHub.Instance.OnItemHighlighted.AddListener(_cardManager.UpdateLootItem);
            CommunicationHub.Instance.OnMetaSceneStateChanged.AddListener(ChangeMetaSceneState);

        }

        public void DisplayItem(LootItemData lootItem)
        {
            _cardManager.LootItem = lootItem;
        }

        private void ChangeMetaSceneState(MetaSceneState sceneState)
        {
            _onCanvasGroupInteractable.Invoke(sceneState == MetaSceneState.HeroBuilder);
        }
    }
}
