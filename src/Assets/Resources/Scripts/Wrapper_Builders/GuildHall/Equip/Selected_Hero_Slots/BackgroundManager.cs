/*
 * Swaps the attached Image between two serialized sprites to show a selected or unselected state.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.EquipSlots
{
    [RequireComponent(typeof(Image))]
    public class BackgroundManager : UIBehaviour
    {
        private Image _image;
        [SerializeField]
        private Sprite _selectedBackground = null;
        [SerializeField]
        private Sprite _unselectedBackground = null;

        protected override void Awake()
        {
            base.Awake();

            _image = GetComponent<Image>();
        }

        /// <summary>
        /// Sets the sprite only; the Image colour and other properties are left unchanged.
        /// </summary>
        public void Selected()
        {
            _image.sprite = _selectedBackground;
        }

        public void Unselect()
        {
            _image.sprite = _unselectedBackground;
        }
    }
}
