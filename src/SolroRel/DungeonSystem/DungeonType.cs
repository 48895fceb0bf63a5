/*
 * Classifies a dungeon as story, mini mission or random.
 */
using System;

namespace SolroRel.DungeonSystem
{
    public enum DungeonType : int
    {
        Story = 0,
        MiniMission = 1,
        Random = 2
    }
}
