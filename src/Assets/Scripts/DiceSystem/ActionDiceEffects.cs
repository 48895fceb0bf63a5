/*
 * Turns a rolled action-dice face into its effect on a combat object. ApplyEffects maps each face
 * either to a new status effect or, for heal faces, to an immediate health change, and also picks
 * an assignment sound. Spawn points additionally receive skulls. The status effect is applied only
 * when the object lacks one with the same ID, and the sound plays at the object's current square.
 */
using System;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Units;
using UnityEngine;
using SolroRel.SFX;

namespace SolroRel.DiceSystem
{
	public class ActionDiceEffects
	{
		public ActionDiceEffects()
		{
		}

		public void ApplyEffects(ICombatObject combatObject, ActionDiceFace diceFace)
		{
			// A None face or a null target does nothing at all, so no sound plays either.
			if (diceFace == ActionDiceFace.None || combatObject == null) {
				return;
			}

			IStatusEffect statusEffect = null;
			SoundEffectID soundEffect = SoundEffectID.None;

			switch (diceFace)
			{
			case ActionDiceFace.PowerBonus:
				statusEffect = new Abilities.StatusEffects.PowerBonusDice(1);
				soundEffect = SoundEffectID.AssignedPowerDice;
				break;
			case ActionDiceFace.PowerBonusX2:
				statusEffect = new Abilities.StatusEffects.PowerBonusDice(2);
				soundEffect = SoundEffectID.AssignedPowerDice;
				break;
			case ActionDiceFace.BlockBonus:
				statusEffect = new Abilities.StatusEffects.BlockBonusDice(1);
				soundEffect = SoundEffectID.AssignedBlockDice;
				break;
			case ActionDiceFace.BlockBonusX2:
				statusEffect = new Abilities.StatusEffects.BlockBonusDice(2);
				soundEffect = SoundEffectID.AssignedBlockDice;
				break;
			case ActionDiceFace.MovementBonus:
				statusEffect = new Abilities.StatusEffects.MovementBonusDice(1);
				soundEffect = SoundEffectID.AssignedMovementDice;
				break;
			case ActionDiceFace.MovementBonusX2:
				statusEffect = new Abilities.StatusEffects.MovementBonusDice(2);
				soundEffect = SoundEffectID.AssignedMovementDice;
				break;
			case ActionDiceFace.RedSpecial:
				statusEffect = new Abilities.StatusEffects.RedSpecialDice();
				soundEffect = SoundEffectID.AssignedRedDice;
				break;
			case ActionDiceFace.BlueSpecial:
				statusEffect = new Abilities.StatusEffects.BlueSpecialDice();
				soundEffect = SoundEffectID.AssignedBlueDice;
				break;
			case ActionDiceFace.Skull:
				statusEffect = new Abilities.StatusEffects.SkullDice(1);
				soundEffect = SoundEffectID.AssignedSkullDice;
				break;
			case ActionDiceFace.SkullX2:
				statusEffect = new Abilities.StatusEffects.SkullDice(2);
				soundEffect = SoundEffectID.AssignedSkullDice;
				break;

			// Heal faces create no status effect. Health changes at once, before the sound and
			// status steps.
			case ActionDiceFace.Heal:
				combatObject.DirectHealthChange(1);
				soundEffect = SoundEffectID.AssignedHealDice;
				break;
			case ActionDiceFace.HealX2:
				combatObject.DirectHealthChange(2);
				soundEffect = SoundEffectID.AssignedHealDice;
				break;

			// An unmapped face only logs a warning. Both locals stay empty, so nothing is applied
			// and nothing plays.
			default:
				Debug.LogWarning(string.Format("Warning! No Action Dice Effects found for diceFace: {0}", diceFace));
				break;
			}

			// Spawn points also get the skull count directly, alongside the SkullDice status
			// effect created in the switch.
			if (combatObject is ISpawnPoint) {
				ISpawnPoint spawn = combatObject as ISpawnPoint;
				if (diceFace == ActionDiceFace.Skull) {
					spawn.AssignSkulls(1);
					soundEffect = SoundEffectID.AssignedSkullDice;
				} else if (diceFace == ActionDiceFace.SkullX2) {
					spawn.AssignSkulls(2);
					soundEffect = SoundEffectID.AssignedSkullDice;
				}
			}

			// Consul units hear one shared assignment sound, whatever the face.
			if(soundEffect != SoundEffectID.None && combatObject.Allegiance == Allegiance.Consul) {
				soundEffect = SoundEffectID.AssignedDiceConsul;
			}

			// A repeat of the same effect ID is dropped while the sound still plays. For example,
			// PowerBonus followed by PowerBonusX2 leaves only the first effect, with power 1.
			if (statusEffect != null && !combatObject.Status.HasStatusEffect(statusEffect.ID)) {
				combatObject.Status.ApplyStatusEffect(statusEffect);
			}

			if(soundEffect != SoundEffectID.None) {
				AudioController.PlaySoundEffect(soundEffect, combatObject.CurrentSquare.WorldPos, 0f);
			}
		}
	}
}
