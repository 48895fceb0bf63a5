using System;
using GuildHall.Communications;
using GuildHall.HeroInformation.Description;
using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The hero builder's unit card: a copy of the combat scene's unit card under the hero's information, showing
        /// the hero chosen with the gear it wears each time the hero information is updated.
        /// </summary>
        static void BuildHeroCard(Transform panel)
        {
            var card = Element("Unit Card", panel, 200, 420, 300, 120).AddComponent<HeroCardManager>().Set("_unitCardGameObject", UnitCardPrefab());
            Event(panel.GetComponent<HeroInformationCommunication>(), "_onHeroInformationUpdated").AddPersistentListener((Action)card.UpdateSelectedHero);
        }
    }
}
