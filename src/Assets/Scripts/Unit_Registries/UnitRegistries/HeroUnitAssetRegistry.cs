/*
 * Registry for hero units: summaries load from "Hero Assets/Hero Summaries", and each hero's data
 * loads from "Hero Assets/Hero Data" under a file name built from its name and identifier.
 */
using CharacterData;
using CharacterData.Hero;
using DataStorage;
using ReusableScripts.Generic;

namespace Unit.Registry
{
    public class HeroUnitAssetRegistry : UnitRegistry<HeroUnitAssetRegistry, HeroSummaryData, HeroUnitData, IHeroData, IHeroSummaryData>
    {
        public override string UnitDataFolderPath
        {
            get { return "Hero Assets/Hero Data"; }
        }

        public override string UnitSummaryFolderPath
        {
            get { return "Hero Assets/Hero Summaries"; }
        }

        protected override string GenerateFileName( IHeroSummaryData unitSummary )
        {
            // A summary named Ari with identifier h1 maps to the file name "Ari (h1)".
            return string.Format( "{0} ({1})" , unitSummary.Name , unitSummary.Identifier );
        }
    }
}
