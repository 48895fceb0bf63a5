/*
 * Pairs a crystal color with that path's per-level data entries.
 */
using System.Collections.ObjectModel;
using SolroRel;

namespace CharacterData.Hero
{
    public interface ICrystalPathData
    {
        CrystalColor CrystalColor { get; }
        ReadOnlyCollection<ICrystalLevelData> CrystalLevelData { get; }
    }
}
