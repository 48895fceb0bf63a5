/*
 * Describes a spawn point's stats, darkness power settings, spawn thresholds, on-death actions,
 * spawn pool and portrait, and GetDiceData supplies its action dice. CurrentHealth is the only
 * member that callers can set through this interface.
 */
using System.Collections.Generic;
using SolroRel.Spawning;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.DiceSystem
{
    /// <summary>
    /// The runtime data of a spawn point.
    /// </summary>
    public interface ISpawnPointData
    {
        string Name { get; }
        UnitRank Rank { get; }
        Unit.IUnitData BaseUnitData { get; }
        int CurrentHealth { get; set; }
        int HealthTotal { get; }
        int ArmorBase { get; }
        int StartingDarknessPower { get; }
        int DarknessPowerRate { get; }
        int MaxDarknessPowerThreshold { get; }
        SpawnerThreshold[] SpawnerThresholds { get; }
        ISpawnerAction[] OnDeathSpawnerActions { get; }
        List<SpawnToken> SpawnPool { get; }
        Sprite SpawnerPortrait { get; }

        IActionDiceData GetDiceData();
    }
}
