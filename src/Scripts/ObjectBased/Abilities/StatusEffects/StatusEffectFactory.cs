/*
 * Turns a StatusEffectID plus optional power, duration and subcatagory into a concrete
 * IStatusEffect, and most effects get an icon from IconManager. Callers reach it through the
 * static method, so they need no instance of the component; the block tile effect, for example,
 * asks for a Block effect with a null source. An unmatched ID yields null, which
 * StatusEffectsHost.ApplyStatusEffect ignores.
 */
using SolroRel.Units;
using SolroRel.UI;
using UnityEngine;

namespace SolroRel.Abilities.StatusEffects
{
    public class StatusEffectFactory : MonoBehaviour
    {
        private void Awake()
        {
            // Turns off Unity's OnGUI layout pass for this component, which draws no
            // immediate-mode GUI.
            this.useGUILayout = false;
        }

        /// <summary>
        /// Each argument reaches only the effects that take it. Power is dropped for Stop, Cure,
        /// Immune, Remedy, Clear, Dispel, Scatter and the red and blue dice. Duration is dropped
        /// for Aggro, and subcatagory is read only by Cure and Immune.
        /// </summary>
        public static IStatusEffect CreateStatusEffect(ICombatObject source, StatusEffectID statusEffectID, int power = 1, int duration = 1, StatusEffectID subcatagory = StatusEffectID.None)
        {
            switch (statusEffectID)
            {
                case StatusEffectID.Heal:
                    return new Heal(source, power, duration, IconManager.GetIcon(IconID.HeartPlus));
                case StatusEffectID.Enpower:
                    return new Enpower(source, power, duration, IconManager.GetIcon(IconID.StarPlus));
                case StatusEffectID.Toughen:
                    return new Toughen(source, power, duration, IconManager.GetIcon(IconID.HeartPlus));
                case StatusEffectID.Shell:
                    return new Shell(source, power, duration, IconManager.GetIcon(IconID.Armor));
                case StatusEffectID.Block:
                    return new Block(source, power, duration, IconManager.GetIcon(IconID.Shield));
                case StatusEffectID.Hasten:
                    return new Hasten(source, power, duration, IconManager.GetIcon(IconID.Movement));
                case StatusEffectID.Aggro:
                    return new Aggro(source, power);
                case StatusEffectID.Cure:
                    return new Cure(source, subcatagory);
                case StatusEffectID.Immune:
                    return new Immune(source, subcatagory, duration);
                case StatusEffectID.Remedy:
                    return new Remedy(source);
                case StatusEffectID.Clear:
                    return new Clear(source);
                case StatusEffectID.Weaken:
                    // Weaken through Slow receive the negated power, so the positive argument used
                    // for buffs becomes negative here; power 2 reaches Weaken as -2.
                    return new Weaken(source, -power, duration, IconManager.GetIcon(IconID.StarMinus));
                case StatusEffectID.Sicken:
                    return new Sicken(source, -power, duration, IconManager.GetIcon(IconID.HeartMinus));
                case StatusEffectID.Break:
                    return new Break(source, -power, duration, IconManager.GetIcon(IconID.ArmorMinus));
                case StatusEffectID.Charm:
                    return new Charm(source, -power, duration, IconManager.GetIcon(IconID.Shield));
                case StatusEffectID.Slow:
                    return new Slow(source, -power, duration, IconManager.GetIcon(IconID.MovementMinus));
                case StatusEffectID.Stop:
                    return new Stop(source, duration, IconManager.GetIcon(IconID.MovementMinus));
                case StatusEffectID.Fire:
                    // Fire, Poison, Bleed and Wound keep power positive, unlike the negated
                    // effects above.
                    return new Fire(source, power, duration, IconManager.GetIcon(IconID.Fire));
                case StatusEffectID.Poison:
                    return new Poison(source, power, duration, IconManager.GetIcon(IconID.Poison));
                case StatusEffectID.Bleed:
                    return new Bleed(source, power, duration, IconManager.GetIcon(IconID.Bleed));
                case StatusEffectID.Wound:
                    return new Wound(source, power, duration, IconManager.GetIcon(IconID.Heart));
                case StatusEffectID.Dispel:
                    return new Dispel(source);
                case StatusEffectID.ActionDicePowerBonus:
                    // The action-dice effects take no source and are built from power alone, or
                    // from nothing for the red and blue dice.
                    return new PowerBonusDice(power);
                case StatusEffectID.ActionDiceBlockBonus:
                    return new BlockBonusDice(power);
                case StatusEffectID.ActionDiceMovementBonus:
                    return new MovementBonusDice(power);
                case StatusEffectID.ActionDiceRed:
                    return new RedSpecialDice();
                case StatusEffectID.ActionDiceBlue:
                    return new BlueSpecialDice();
                case StatusEffectID.Scatter:
                    return new Scatter(source, IconManager.GetIcon(IconID.Scatter));
                default:
                    // Unhandled IDs, including None, log a warning and return null, so callers
                    // must tolerate a null effect.
                    Debug.LogWarning("StatusEffectFactory.CreateStatusEffect Warning! Could not create Status Effect for ID: " + statusEffectID);
                    return null;
            }
        }
    }
}
