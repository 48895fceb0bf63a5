/*
 * Turns the selected hero's unit data into five display strings and broadcasts each through its
 * own string event for UI text to bind to. The strings are the name, summary, usable crystal
 * colours, weapon specialties and armor class. UpdateUnit reads the hero once and calls the
 * helpers in a fixed order, and each helper sends a placeholder for a null unit. The colour and
 * weapon lists are built by walking every enum value and joining those the hero has.
 */
namespace GuildHall.HeroInformation.Description
{
    using CharacterData.Hero;
    using Extensions;
    using Meta.MetaInformation;
    using ReusableScripts.CustomAttributes;
    using SolroRel;
    using SolroRel.ItemSystems.Equipment;
    using System;
    using System.Text;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using ReusableScripts.Generic;
    using UnityEvent;

    public class HeroDescriptionManager : UIBehaviour
    {
        [SerializeField]
        private StringEvent _onUnitArmorClassChange;
        [SerializeField]
        private StringEvent _onUnitClassSpecialtyChange;
        [SerializeField]
        private StringEvent _onUnitDescriptionChange;
        [SerializeField]
        private StringEvent _onUnitNameChange;
        [SerializeField]
        private StringEvent _onUnitWeaponSpecialtyChange;

        public void UpdateUnit()
        {
            // With no hero selected nothing is broadcast, so the texts keep showing the previous
            // values. The helpers' null placeholders apply only when a selected hero has no unit.
            if (Singleton<MetaInformation>.Instance.CurrentlySelectedHero == null)
            {
                return;
            }
            HeroUnitData unit = Singleton<MetaInformation>.Instance.CurrentlySelectedHero.HeroUnit;
            this.ChangeHeroName(unit);
            this.ChangeHeroDescription(unit);
            this.ChangeHeroClassRestrictions(unit);
            this.ChangeWeaponSpecialties(unit);
            this.ChangeUnitArmorClass(unit);
        }

        private void ChangeHeroClassRestrictions(Unit.UnitData unit)
        {
            if (unit == null)
            {
                this._onUnitClassSpecialtyChange.Invoke("No hero");
                return;
            }
            // A non-hero unit is only logged. The as cast below then yields null, so the loop
            // skips every colour and an empty string is sent.
            if (!(unit is HeroUnitData))
            {
                UnityEngine.Debug.LogErrorFormat("The {0} unit is not a hero. Only heroes should be using this window.", unit.Name);
            }
            HeroUnitData heroUnit = unit as HeroUnitData;

            StringBuilder builder = new StringBuilder();
            // Values are visited in enum declaration order. A hero that has two of the colours
            // therefore gets their ToDisplay texts in that order, separated by a comma and a
            // space.
            foreach (CrystalColor color in Enum.GetValues(typeof(CrystalColor)))
            {
                if (heroUnit == null || !heroUnit.UsableCrystalColors.Has(color))
                {
                    continue;
                }

                // A separator is added only once the builder already holds text, so there is never
                // a leading or trailing comma.
                if (builder.ToString() != string.Empty)
                {
                    builder.Append(", ");
                }
                builder.Append(color.ToDisplay());
            }
            this._onUnitClassSpecialtyChange.Invoke(builder.ToString());
        }

        private void ChangeHeroDescription(Unit.UnitData unit)
        {
            if (unit == null)
            {
                this._onUnitDescriptionChange.Invoke("No hero currently selected.");
                return;
            }
            // The unit's Summary is sent as the description text.
            this._onUnitDescriptionChange.Invoke(unit.Summary);
        }

        private void ChangeHeroName(Unit.UnitData unit)
        {

            if (unit == null)
            {
                this._onUnitNameChange.Invoke("No Hero");
                return;
            }
            this._onUnitNameChange.Invoke(unit.Name);
        }

        private void ChangeUnitArmorClass(Unit.UnitData unit)
        {
            if (unit == null)
            {
                this._onUnitArmorClassChange.Invoke("No hero");
                return;
            }
            if (!(unit is HeroUnitData))
            {
                UnityEngine.Debug.LogErrorFormat("The {0} unit is not a hero. Only heroes should be using this window.", unit.Name);
            }
            HeroUnitData heroUnit = unit as HeroUnitData;
            if (heroUnit == null)
            {
                Debug.LogError("We could not cast the unit to a hero unit.");
            }
            this._onUnitArmorClassChange.Invoke(heroUnit.ArmorClass.ToDisplay());
        }

        private void ChangeWeaponSpecialties(Unit.UnitData unit)
        {
            if (unit == null)
            {
                this._onUnitWeaponSpecialtyChange.Invoke("No hero");
                return;
            }
            if (!(unit is HeroUnitData))
            {
                UnityEngine.Debug.LogErrorFormat("The {0} unit is not a hero. Only heroes should be using this window.", unit.Name);
            }
            HeroUnitData heroUnit = unit as HeroUnitData;

            StringBuilder builder = new StringBuilder();
            // Uses the same joining as the crystal colour list, applied to the hero's WeaponType
            // value, and a non-hero unit likewise yields an empty string.
            foreach (WeaponType weapon in Enum.GetValues(typeof(WeaponType)))
            {
                if (heroUnit == null || !heroUnit.WeaponType.Has(weapon))
                {
                    continue;
                }

                if (builder.ToString() != string.Empty)
                {
                    builder.Append(", ");
                }
                builder.Append(weapon.ToDisplay());
            }
            this._onUnitWeaponSpecialtyChange.Invoke(builder.ToString());
        }
    }
}
