/*
 * Shows the hero's selection sprite. With no sprite the tint becomes Color.clear, so an empty
 * Image draws nothing. Otherwise the tint is white, leaving the sprite's own colours.
 */
using GuildHall.MetaStateData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.HeroSelection
{
    [RequireComponent(typeof(Image))]
    public class HeroImageDisplay : UIBehaviour
    {
        private Image _image;

        protected override void Awake()
        {
            base.Awake();

            _image = GetComponent<Image>();
        }

        public void UpdateHeroImage(HeroBuild heroBuild)
        {
            _image.color = heroBuild.HeroUnit.CharacterHeroSelectionImage == null ? Color.clear : Color.white;
            _image.sprite = heroBuild.HeroUnit.CharacterHeroSelectionImage;
        }
    }
}
