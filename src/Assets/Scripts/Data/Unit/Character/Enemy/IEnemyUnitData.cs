/*
 * Full data for an enemy unit, extending the shared unit data. It holds abilities, armor, health
 * and movement, AI data, card images, portraits, a prefab, action die faces, faction, level and
 * rank.
 */
using SolroRel;
using SolroRel.Units;
using System.Collections.ObjectModel;
using UnityEngine;
using CharacterData.Ability;

namespace CharacterData.Enemy
{
    public interface IEnemyUnitData : Unit.IUnitData
    {
        ReadOnlyCollection<IAbilityData> Abilities { get; }
        int Armor { get; }
        IArtificialIntelligenceData ArtificialIntelligence { get; }
        Sprite CharacterCardBackgroundImage { get; }
        Sprite CharacterCardImage { get; }
        ReadOnlyCollection<ActionDiceFace> DieFaces { get; }
        Faction Faction { get; }
        int Health { get; }
        int Level { get; }
        int Movement { get; }
        ICharacterPortraits Portraits { get; }
        GameObject Prefab { get; }
        UnitRank Rank { get; }
    }
}
