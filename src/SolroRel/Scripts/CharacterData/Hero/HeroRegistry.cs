/*
 * Singleton that finds a hero data asset by identifier among the assets stored under one resources
 * folder.
 */
using System.Collections.Generic;
using System.Linq;
using ReusableScripts.Generic;
using UnityEngine;

namespace CharacterData.Hero
{
    public class HeroRegistry : Singleton<HeroRegistry>
    {
        private const string _heroDataResourcesFolderPath = "Hero Assets/Hero Data";

        #region Local Methods

        /// <summary>
        /// Loads every hero asset in the folder on each call and returns the first whose Identifier
        /// matches exactly, or null when none matches.
        /// </summary>
        public HeroUnitData GetHeroByIdentifier(string identifier)
        {
            List<HeroUnitData> heroDataList = new List<HeroUnitData>();

            heroDataList.AddRange(UnityEngine.Resources.LoadAll<HeroUnitData>(_heroDataResourcesFolderPath));

            return heroDataList.FirstOrDefault(x => x.Identifier == identifier);
        }

        #endregion

    }
}
