using ReusableScripts.Generic;
using CharacterData.Hero;
using Unit.Registry;
using System.Runtime.Serialization;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GuildHall.MetaStateData;

namespace Meta.MetaInformation
{
    [System.Serializable]
    public class AvailableHeroInformation : ISerializable
    {
        private const string _availableHeroesSerializationIdentifier = "Available Heroes";
        private List<HeroBuild> _availableHeroes = new List<HeroBuild>();

        /// <summary>
        /// Create a new Available Hero Information container.
        /// </summary>
        public AvailableHeroInformation()
        {
            GatherAllUnlockedHeroes();
        }

        /// <summary>
        /// Build this Available Hero Information from a serialized string.
        /// </summary>
        /// <param name="info">The stream containing all the serialized information.</param>
        /// <param name="context">The context of the serialization process (From where / to where the information is going).</param>
        public AvailableHeroInformation(SerializationInfo info, StreamingContext context)
        {
            _availableHeroes = (List<GuildHall.MetaStateData.HeroBuild>)info.GetValue(_availableHeroesSerializationIdentifier, typeof(List<GuildHall.MetaStateData.HeroBuild>));
        }

        public ReadOnlyCollection<GuildHall.MetaStateData.HeroBuild> AvailableHeroes
        {
            get
            {
                GatherAllUnlockedHeroes();
                return _availableHeroes.AsReadOnly();
            }
        }

        /// <summary>
        /// Collects all heroes that are currently unlocked to be available to be equipped for a quest.
        /// </summary>
        private void GatherAllUnlockedHeroes()
        {
            foreach (DataStorage.Heroes.HeroBaseInformation curHeroBaseInformation in Singleton<DataStorage.Heroes.HeroList>.Instance.Heroes.Where(x => !x.IsLocked))
            {
                if (_availableHeroes.Any(x => x.HeroUnit.Identifier == curHeroBaseInformation.UniqueIdentifier))
                {
                    continue;
                }

                _availableHeroes.Add(new GuildHall.MetaStateData.HeroBuild((HeroUnitData)Singleton<HeroUnitAssetRegistry>.Instance.GetUnitData(curHeroBaseInformation.UniqueIdentifier)));
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(_availableHeroesSerializationIdentifier, _availableHeroes);
        }
    }
}
