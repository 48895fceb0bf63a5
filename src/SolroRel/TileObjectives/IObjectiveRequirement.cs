/*
 * Objective requirement kinds, numbered in bands with gaps: 1–2 narrative and timer, 11–13 zone
 * presence, 21–23 kills, 28 defence, 30–31 interaction.
 */
using SolroRel.Abilities;
using SolroRel.CameraSystem;
using SolroRel.GridSystem;
using SolroRel.Targeting;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.TileObjectives
{
    public enum ObjectiveRequirementType : int
    {
        None = 0,

        Narrative = 1,
        RoundCountdown = 2,

        HeroPartyInZone = 11,
        HeroPartyInZoneTimed = 12,
        UnitTypeInZone = 13,

        KillAll = 21,
        KillNumberOfType = 22,
        KillAllOfType = 23,

        DefendNumberOfType = 28,

        InteractWithObjects = 30,
        InteractWithObjectsTimed = 31
    }
}
