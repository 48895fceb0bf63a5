/*
 * A spawner action has a darkness cost, may fire on death, and picks spawn tokens from a pool.
 */
using System.Collections.Generic;
using SolroRel.Units;

namespace SolroRel.Spawning
{
    public interface ISpawnerAction
    {
        int DarknessCost { get; }
        bool TriggerOnDeath { get; }

        SpawnToken[] GetSpawnTokens(List<SpawnToken> spawnPool);
    }
}
