/*
 * Sets the sprite of the Image on the same object to the icon of each ability assigned to the
 * card.
 */
using CharacterData.Ability;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.ItemCard.Abilities
{
    [RequireComponent(typeof(Image))]
    public class AbilityItemIconManager : UIBehaviour
    {
        #region Private Variables
        private Image _iconImage;
        #endregion

        protected override void Awake()
        {
            base.Awake();
            _iconImage = GetComponent<Image>();
        }

        public void UpdateAbility(AbilityData ability)
        {
            // Fetches the Image lazily in case UpdateAbility is called before Awake.
            if (_iconImage == null)
            {
                _iconImage = GetComponent<Image>();
            }
            _iconImage.sprite = ability.Icon;
        }
    }
}
