/*
 * Picks the name plate background by unit kind: the hero sprite for hero data, and the consul
 * sprite for anything else, including null.
 */
using CharacterData.Hero;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnitCard.Display.Name
{
    [ExecuteInEditMode, RequireComponent(typeof(Image))]
    public class NameBackground : UIBehaviour
    {
        [SerializeField]
        private Sprite _consulBackground;
        [SerializeField]
        private Sprite _heroBackground;
        private Image _image;

        protected override void OnEnable()
        {
            base.OnEnable();

            _image = GetComponent<Image>();
        }

        public void UpdateUnit(Unit.UnitData unitData)
        {
            // Fetches the Image here in case UpdateUnit runs before OnEnable has run.
            if (_image == null)
            {
                _image = GetComponent<Image>();
            }

            if (unitData is HeroUnitData)
            {
                _image.sprite = _heroBackground;
            }
            else
            {
                _image.sprite = _consulBackground;
            }
        }
    }
}
