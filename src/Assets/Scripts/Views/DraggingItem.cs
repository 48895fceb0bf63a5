/*
 * Displays the item being dragged. Init with null clears the sprite and sets alpha 0. With an item
 * it shows that item's image at half opacity. Init needs Awake to have cached the CanvasGroup
 * first.
 */
using GuildHall.Inventory;
using Loot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.Inventory
{
    [RequireComponent(typeof(CanvasGroup))]
    public class DraggingItem : UIBehaviour
    {
        private CanvasGroup _canvasGroup;
        [SerializeField]
        private Image _image;

        protected override void Awake()
        {
            base.Awake();

            _canvasGroup = GetComponent<CanvasGroup>();
        }

        public void Init(LootItemData lootItem)
        {
            _image.sprite = lootItem == null ? null : lootItem.Image;
            _canvasGroup.alpha = lootItem == null? 0:0.5f;
        }
    }
}
