/*
 * Finds the display name in the HeroList singleton: the first hero whose UniqueIdentifier equals
 * the build's HeroUnit.Identifier. First throws if no hero matches.
 */
using System.Linq;
using DataStorage.Heroes;
using GuildHall.MetaStateData;
using ReusableScripts.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.HeroSelection
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class HeroName : UIBehaviour
    {
        private TextMeshProUGUI _nameText;

        protected override void Awake()
        {
            base.Awake();

            _nameText = GetComponent<TextMeshProUGUI>();
        }

        public void UpdateName(HeroBuild heroBuild) { _nameText.text = Singleton<HeroList>.Instance.Heroes.First(x => x.UniqueIdentifier == heroBuild.HeroUnit.Identifier).Name; }
    }
}
