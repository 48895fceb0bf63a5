/*
 * Exposes an item's action die faces as a read-only collection.
 */
using System.Collections.ObjectModel;
using SolroRel;

namespace Assets._GARRALIA_Assets.Data_Entry_Storage.Items
{
    public interface ILootDieFaces
    {
        ReadOnlyCollection< ActionDiceFace > DieFaces { get; }
    }
}
