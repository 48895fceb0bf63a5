/*
 * Adds to the combat object what a spawner exposes: damage and power events beside the usual stat,
 * death, removal, selection, mouse-over and focus events, plus its darkness power, health and
 * armor figures and calls to activate it, end its activation and assign skulls.
 */
using UnityEngine;

namespace SolroRel.Units
{
    /// <summary>
    /// A spawn point on the board: a combat object that gains darkness power and spawns units.
    /// </summary>
    public interface ISpawnPoint : ICombatObject
    {
        event SpawnerReceivedDamage OnSpawnerReceivedDamage;
        event SpawnerGainedPower OnSpawnerGainedPower;
        event StatsChanged OnStatsChanged;
        event UnitHasDied OnUnitDied;
        event UnitWasRemoved OnUnitWasRemoved;
        event Selected OnSelected;
        event MouseOver OnMouseOver;
        event Focused WasFocused;

        Transform transform { get; }
        Vector3 WorldPos { get; }
        bool Selected { get; }
        Unit.IUnitData BaseUnitData { get; }
        int DarknessPower { get; }
        int CurrentHealth { get; }
        int MaxHealth { get; }
        float HealthPercent { get; }
        int CurrentArmor { get; }
        int MaxArmor { get; }
        int BlockAmount { get; }

        void Activate();
        void ActivationComplete();
        void AssignSkulls(int numberOfSkulls);
    }
}
