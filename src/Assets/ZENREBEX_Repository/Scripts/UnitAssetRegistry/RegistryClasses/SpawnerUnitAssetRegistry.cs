/*
 * Gives the generic UnitRegistry the spawner data and summary folder paths and the naming rule for
 * spawner summary files.
 */
using CharacterData.Spawner;
using UnityEngine;

namespace Unit.Registry
{
    public class SpawnerUnitAssetRegistry : UnitRegistry<SpawnerUnitAssetRegistry, SpawnerSummaryData, SpawnerUnitData, ISpawnerUnitData, ISpawnerSummaryData>
    {
        public SpawnerUnitAssetRegistry() : base()
        {
        }

        public override string UnitDataFolderPath
        {
            get
            {
                return "Spawner Assets/Spawner Data";
            }
        }

        public override string UnitSummaryFolderPath
        {
            get
            {
                return "Spawner Assets/Spawner Summaries";
            }
        }

        protected override string GenerateFileName(ISpawnerSummaryData unitSummary)
        {
            // A summary named Nest with identifier 3 gives the file name "Nest (3)".
            return string.Format("{0} ({1})", unitSummary.Name, unitSummary.Identifier);
        }
    }
}
