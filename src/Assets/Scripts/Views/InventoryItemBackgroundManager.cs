/*
 * Swaps this object's Image between the selected and unselected sprites. The Image is cached in
 * Awake.
 */
using GuildHall.SoundManager;
using Loot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.Inventory
{
    [RequireComponent(typeof(Image))]
    public class InventoryItemBackgroundManager : UIBehaviour
    {
        private Image _backgroundImage;

        [SerializeField]
        private Sprite _selectedImage;

        [SerializeField]
        private Sprite _unselectedImage;

        protected override void Awake()
        {
            base.Awake();

            _backgroundImage = GetComponent<Image>();
        }

        public void UpdateItem(bool selected) { _backgroundImage.sprite = selected ? _selectedImage : _unselectedImage; }
    }
}
