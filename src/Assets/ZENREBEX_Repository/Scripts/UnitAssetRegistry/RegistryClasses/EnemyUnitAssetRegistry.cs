/*
 * Gives the generic UnitRegistry the enemy data and summary folder paths and the naming rule for
 * enemy summary files.
 */
using CharacterData.Enemy;
using UnityEngine;

namespace Unit.Registry
{
    public class EnemyUnitAssetRegistry : UnitRegistry<EnemyUnitAssetRegistry, EnemySummaryData, EnemyUnitData, IEnemyUnitData, IEnemySummaryData>
    {
        public EnemyUnitAssetRegistry() : base()
        {
        }

        public override string UnitDataFolderPath
        {
            get
            {
                return "Enemy Assets/Enemy Data";
            }
        }

        public override string UnitSummaryFolderPath
        {
            get
            {
                return "Enemy Assets/Enemy Summaries";
            }
        }

        protected override string GenerateFileName(IEnemySummaryData unitSummary)
        {
            // A summary named Grunt with identifier 7 gives the file name "Grunt (7)".
            return string.Format("{0} ({1})", unitSummary.Name, unitSummary.Identifier);
        }
    }
}
