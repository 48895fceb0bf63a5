/*
 * Full data for a hero: story actor data, armor class, weapon type, AI data, images, prefab,
 * portraits and crystal path entries. The crystal colors the hero may use are given as one
 * CrystalColor flags value.
 */
using System.Collections.ObjectModel;
using SolroRel;
using SolroRel.ItemSystems.Equipment;
using SolroRel.Story;
using SolroRel.Units;
using UnityEngine;

namespace CharacterData.Hero
{
    public interface IHeroData : Unit.IUnitData
    {
        ActorData ActorData { get; }
        ArmorClass ArmorClass { get; }
        IArtificialIntelligenceData ArtificialIntelligenceData { get; }
        Sprite CharacterHeroSelectionImage { get; }
        Sprite CharacterCardImage { get; }
        GameObject CharacterPrefab { get; }
        ReadOnlyCollection<ICrystalPathData> CrystalPathStats { get; }
        ICharacterPortraits Portraits { get; }
        CrystalColor UsableCrystalColors { get; }
        WeaponType WeaponType { get; }
    }
}
