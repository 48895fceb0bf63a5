/*
 * Shows a sprite on the attached Image, or hides the Image by making it fully transparent when no
 * sprite is given.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ConsumableItems
{
    [RequireComponent(typeof(Image))]
    public class BackpackImage : UIBehaviour
    {
        private Image _image;

        protected override void Awake()
        {
            base.Awake();

            _image = GetComponent<Image>();
        }

        public void UpdateSelectedBackpack(Sprite sprite)
        {
            // A missing sprite only clears the colour, so the previous sprite stays assigned but
            // is invisible.
            if (!sprite)
            {
                _image.color = Color.clear;
                return;
            }

            _image.sprite = sprite;
            _image.color = Color.white;
        }
    }
}
