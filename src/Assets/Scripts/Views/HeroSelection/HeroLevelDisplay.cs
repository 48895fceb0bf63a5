/*
 * Writes the build's HeroLevel as text into the TextMeshProUGUI on this object. That component is
 * cached in Awake, so updates must come after Awake.
 */
using DataStorage.Heroes;
using GuildHall.MetaStateData;
using ReusableScripts.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.HeroSelection
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class HeroLevelDisplay : UIBehaviour
    {
        private TextMeshProUGUI _levelDisplay;

        protected override void Awake()
        {
            base.Awake();

            _levelDisplay = GetComponent<TextMeshProUGUI>();
        }

        public void UpdateHeroLevel(HeroBuild heroBuild)
        {
            _levelDisplay.text = heroBuild.HeroLevel.ToString();
        }
    }
}
