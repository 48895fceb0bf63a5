/*
 * Defines the IDs for effects placed on board squares, sorts them as offensive or supportive, and
 * sets the display and lifecycle contract every effect implements, plus the contract for actions
 * that create one on a square from a combat source.
 */
using System;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities.TileEffects
{
    public enum TileEffectID : int
    {
        /// <summary>
        /// Zero is the enum default, so an unset ID reads as None.
        /// </summary>
        None = 0,

        Fire = 1,
        Poison = 2,
        Hasten = 3,
        Slow = 4,
        Enpower = 5,
        Weaken = 6,
        Shell = 7,
        Break = 8,
        Block = 9,
        Charm = 10,
        Toughen = 11,
        Sicken = 12,
        Heal = 13,
        Wound = 14,
        Cure = 15,
        Remedy = 16,
        Dispel = 17,

        Fog = 18,
        Barrier = 19,
        Chasm = 20,
        Lava = 21
    }

    public enum TileEffectType : int
    {
        Offensive = 0,
        Supportive = 1
    }

    public interface ITileEffect
    {
        TileEffectType Type { get; }
        TileEffectID ID { get; }
        string Name { get; }
        string Description { get; }
        bool Hidden { get; }
        /// <summary>
        /// Persistent alone is settable, so callers can change it after creation.
        /// </summary>
        bool Persistent { get; set; }
        bool Dead { get; }
        Sprite Sprite { get; }

        void Spawned(ISquareScript squareScript);
        void Tick();
        void Trigger();
        void Remove();
    }

    public interface ITileEffectAction
    {
        string Name { get; }
        void CreateTileEffect(ICombatObject source, ISquareScript square);
    }
}
