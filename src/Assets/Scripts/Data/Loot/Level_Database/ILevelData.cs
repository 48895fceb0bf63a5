/*
 * Read-only description of a quest level: its location, tile data assets and minimum and maximum
 * hero counts. It also holds the quest name, summary and type, a reference name, a unique
 * identifier and the levels listed as unlock restrictions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SolroRel.DungeonSystem.TileSetup;

namespace LevelData
{
    public interface ILevelData
    {
        LevelLocation LevelLocation { get; }

        List<TileDataAsset> LevelTileData { get; }

        int MaximumHeroes { get; }

        int MinimumHeroes { get; }

        string QuestName { get; }

        string QuestSummary { get; }

        QuestType QuestType { get; }

        string ReferenceName { get; }

        string UniqueIdentifier { get; }

        ReadOnlyCollection<LevelData> UnlockRestrictions { get; }
    }
}
