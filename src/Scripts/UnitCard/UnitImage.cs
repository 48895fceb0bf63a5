/*
 * Sets an Image's sprite to the card artwork of the given unit data, and hides the image with a
 * clear color when no unit is given.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnitCard.Display
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Image))]
    public class UnitImage : UIBehaviour
    {
        private Image _image;

        protected override void OnEnable()
        {
            base.OnEnable();
            _image = GetComponent<Image>();
        }

        public void UpdateImage(Unit.UnitData unit)
        {
            if(_image == null)
            {
                _image = GetComponent<Image>();
            }

            // The color is set before the null check, so a null unit makes the image transparent
            // while it keeps whatever sprite it had.
            _image.color = unit == null ? Color.clear : Color.white;

            if(unit == null)
            {
                return;
            }

            // These checks compare exact types with GetType, so any type other than these three,
            // including a subtype of one of them, reaches the exception.
            if(unit.GetType() == typeof(CharacterData.Enemy.EnemyUnitData))
            {
                _image.sprite = ((CharacterData.Enemy.EnemyUnitData)unit).CharacterCardImage;
            }

            else if(unit.GetType() == typeof(CharacterData.Hero.HeroUnitData))
            {
                _image.sprite = ((CharacterData.Hero.HeroUnitData)unit).CharacterCardImage;
            }

            else if(unit.GetType() == typeof(CharacterData.Spawner.SpawnerUnitData))
            {
                _image.sprite = ((CharacterData.Spawner.SpawnerUnitData)unit).CardImage;
            }

            else
            {
                throw new System.ArgumentException("Object passed in was not of a recognized type.");
            }
        }
    }
}
