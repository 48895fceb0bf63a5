using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GuildHall.MetaStateData;
using System.Collections.ObjectModel;

namespace GuildHall.QuestSelectionData
{
    public class HeroSelection
    {
        private List<GuildHall.MetaStateData.HeroBuild> _selectedHeroes = new List<GuildHall.MetaStateData.HeroBuild>();

        public ReadOnlyCollection<GuildHall.MetaStateData.HeroBuild> SelectedHeroes
        {
            get
            {
                return _selectedHeroes.AsReadOnly();
            }
        }

        /// <summary>
        /// Add a hero to the list of currently selected heroes.
        /// </summary>
        public void AddHeroToSelection(GuildHall.MetaStateData.HeroBuild heroBuild)
        {
            if (_selectedHeroes.Any(x => x.HeroUnit.Identifier == heroBuild.HeroUnit.Identifier))
            {
                Debug.LogWarningFormat("英雄选择中已包含{0}。无法再次添加同一英雄。", heroBuild.HeroUnit.Name);
                return;
            }

            _selectedHeroes.Add(heroBuild);
        }

        /// <summary>
        /// Clear out all heroes from the hero selection container.
        /// </summary>
        public void ClearSelectedHeroes()
        {
            _selectedHeroes.Clear();
        }

        /// <summary>
        /// Remove a hero from the list of currently selected heroes.
        /// </summary>
        public void RemoveHeroFromSelection(GuildHall.MetaStateData.HeroBuild heroBuild)
        {
            if (_selectedHeroes.All(x => x.HeroUnit.Identifier != heroBuild.HeroUnit.Identifier))
            {
                Debug.LogWarningFormat("英雄选择未包含{0}。无法移除未选择英雄。", heroBuild.HeroUnit.Name);
                return;
            }

            _selectedHeroes.Remove(heroBuild);
        }
    }
}
