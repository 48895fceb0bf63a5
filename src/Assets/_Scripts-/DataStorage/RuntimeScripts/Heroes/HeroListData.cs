/*
 * Serializable container for the hero records. The constructor copies its params array into a new
 * list.
 */
using System.Collections.Generic;

namespace DataStorage.Heroes
{
    [System.Serializable]
    public class HeroListData
    {
        public List<HeroBaseInformation> Heroes;

        public HeroListData(params HeroBaseInformation[] heroes)
        {
            Heroes = new List<HeroBaseInformation>(heroes);
        }
    }
}
