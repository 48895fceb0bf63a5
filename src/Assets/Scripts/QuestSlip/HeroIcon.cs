using System.Linq;
using CharacterData.Hero;
using GuildHall.MetaStateData;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GuildHall.QuestSelectionData;

namespace GuildHall.QuestSlip
{
	/// <summary>
	/// This class is a wrapper for the image and handles all of the logic for rendering a hero image.
	/// </summary>
	public class HeroIcon : UIBehaviour
	{
		[SerializeField]
		private Image _heroIcon;
		[SerializeField]
		private Image _heroNoGearImage;

		private HeroUnitData _heroUnit;

		/// <summary>
		/// Sets the new hero unit and updates the image to match.
		/// </summary>
		public HeroUnitData HeroUnit
		{
			get { return _heroUnit; }
			set
			{
				_heroUnit = value;
				UpdateHeroImage(value);
			}
		}

        public void UpdateHeroEquipmentImage()
        {
            if(_heroUnit != null)
            {
                var build = SingletonMonoBehaviour<QuestSelectionInformation>.Instance.SelectedHeroes.First(x => x.HeroUnit.Identifier == _heroUnit.Identifier);

                _heroNoGearImage.gameObject.SetActive(build.HeroLevel <= 0);
            }
            else
            {
                _heroNoGearImage.gameObject.SetActive(false);
            }
        }

		private void UpdateHeroImage(HeroUnitData heroUnit)
		{
			// If the hero unit is null, hide the image, otherwise update it.
			_heroIcon.color = heroUnit == null ? Color.clear : Color.white;
			_heroIcon.sprite = heroUnit == null ? null : heroUnit.CharacterCardImage;

            if(heroUnit != null)
            {
                var build = SingletonMonoBehaviour<QuestSelectionInformation>.Instance.SelectedHeroes.First(x => x.HeroUnit.Identifier == heroUnit.Identifier);

                _heroNoGearImage.gameObject.SetActive(build.HeroLevel <= 0);
            }
            else
            {
                _heroNoGearImage.gameObject.SetActive(false);
            }
		}
	}
}
