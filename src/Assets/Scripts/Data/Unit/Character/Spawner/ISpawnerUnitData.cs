/*
 * Data for a spawner unit: armor, health, power rates, starting power, card images, portraits and
 * prefab. It also holds darkness meter actions, die faces, an enemy table and a pre-spawner flag.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using UnityEngine;
using SolroRel;
using SolroRel.Units;

namespace CharacterData.Spawner
{
    public interface ISpawnerUnitData : Unit.IUnitData
    {
        int Armor { get; }
        int SkullPowerRate { get; }
        int PowerRate { get; }
        Sprite CardImage { get; }
        Sprite CardImageBackground { get; }
        ReadOnlyCollection<DarknessMeterAction> DarknessMeterActionsList { get; }
        List<ActionDiceFace> DieFaces { get; }
        IEnemyTable EnemyTable { get; }
        int Health { get; }
        bool IsPreSpawner { get; }
        ICharacterPortraits Portraits { get; }
        GameObject Prefab { get; }
        int StartingPower { get; }
    }
}
