/*
 * Hero stats for one level along a crystal path: abilities, armor, die faces, health, movement,
 * and the level number.
 */
using System.Collections.ObjectModel;
using SolroRel;
using CharacterData.Ability;

namespace CharacterData.Hero
{
    public interface ICrystalLevelData
    {
        ReadOnlyCollection<IAbilityData> Abilities { get; }
        int Armor { get; }
        ReadOnlyCollection<ActionDiceFace> DieFaces { get; }
        int Health { get; }
        int Level { get; }
        int Movement { get; }
    }
}
