/*
 * Exposes an area effect's tile data as a read-only collection.
 */
using System.Collections.ObjectModel;

namespace CharacterData.AreaEffect
{
    public interface IAreaEffectData
    {
        ReadOnlyCollection<AreaEffectTileData> TileData { get; }
    }
}
