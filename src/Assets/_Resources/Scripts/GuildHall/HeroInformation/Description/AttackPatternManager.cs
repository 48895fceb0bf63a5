/*
 * Shows the selected hero's basic attack as a pattern sprite plus a description text, with
 * UpdateHero as the entry point. With no hero selected both displays are blanked. Otherwise the
 * sprite is chosen from the equipped weapon's type, and the text comes from one of that weapon's
 * ability descriptions. Without a weapon, the hero gets the dagger sprite and an ability taken
 * from its own colourless crystal data.
 */
namespace GuildHall.HeroInformation
{
    using CharacterData.Ability;
    using MetaStateData;
    using Meta.MetaInformation;
    using SolroRel;
    using SolroRel.Abilities;
    using SolroRel.ItemSystems.Equipment;
    using System.Linq;
    using TMPro;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using ReusableScripts.Generic;
    using CharacterData.Hero;

    public class AttackPatternManager : UIBehaviour
    {
        [SerializeField]
        private Sprite _axePatternImage;
        [SerializeField]
        private Sprite _bowPatternImage;
        [SerializeField]
        private Sprite _crossbowPatternImage;
        [SerializeField]
        private Sprite _daggerPatternImage;
        [SerializeField]
        private Sprite _greatswordPatternImage;
        [SerializeField]
        private Sprite _hammerPatternImage;
        [SerializeField]
        private Sprite _lancePatternImage;
        [SerializeField]
        private Sprite _staffPatternImage;
        [SerializeField]
        private Sprite _swordPatternImage;
        [SerializeField]
        private Image _attackPatternImageDisplay;
        [SerializeField]
        private TextMeshProUGUI _attackPatternText;
        
        public void UpdateHero()
        {
            HeroBuild selectedHero = Singleton<MetaInformation>.Instance.CurrentlySelectedHero;
            if (selectedHero == null)
            {
                this.DisplayEmpty();
            }
            else
            {
                this.DisplayAttackPattern(selectedHero);
            }
        }

        /// <summary>
        /// The image is hidden by tinting it fully transparent rather than disabling it, so the
        /// previous sprite stays assigned.
        /// </summary>
        private void DisplayEmpty()
        {
            _attackPatternImageDisplay.color = Color.clear;
            _attackPatternText.text = string.Empty;
        }

        private void DisplayAttackPattern(HeroBuild heroBuild)
        {
            // The tint is reset to white because DisplayEmpty may have made it transparent
            // earlier.
            this._attackPatternImageDisplay.color = Color.white;
            if (heroBuild.EquippedWeaponItem == null)
            {
                this._attackPatternImageDisplay.sprite = this._daggerPatternImage;
                // Looks up the colourless crystal path, then its level 0 entry, then the ability
                // whose name equals this literal. Each First throws if nothing matches, so the
                // hero data must contain all three.
                this._attackPatternText.text = heroBuild.HeroUnit.CrystalPathStats.First(x => x.CrystalColor == CrystalColor.None).CrystalLevelData.First(x => x.Level == 0)
                    .Abilities.First(x => x.Name == "重击！")
                    .Description;
            }
            else
            {
                switch (heroBuild.EquippedWeaponItem.Type)
                {
                    case WeaponType.Axe:
                        this._attackPatternImageDisplay.sprite = this._axePatternImage;
                        break;
                    case WeaponType.Hammer:
                        this._attackPatternImageDisplay.sprite = this._hammerPatternImage;
                        break;
                    case WeaponType.Sword:
                        this._attackPatternImageDisplay.sprite = this._swordPatternImage;
                        break;
                    case WeaponType.Lance:
                        this._attackPatternImageDisplay.sprite = this._lancePatternImage;
                        break;
                    case WeaponType.Greatsword:
                        this._attackPatternImageDisplay.sprite = this._greatswordPatternImage;
                        break;
                    case WeaponType.Crossbow:
                        this._attackPatternImageDisplay.sprite = this._crossbowPatternImage;
                        break;
                    case WeaponType.Bow:
                        this._attackPatternImageDisplay.sprite = this._bowPatternImage;
                        break;
                    case WeaponType.Staff:
                        this._attackPatternImageDisplay.sprite = this._staffPatternImage;
                        break;
                    case WeaponType.Dagger:
                    // Dagger and any weapon type not listed above share the dagger sprite, so a
                    // weapon type without its own case displays as a dagger.
                    default:
                        this._attackPatternImageDisplay.sprite = this._daggerPatternImage;
                        break;
                }

                // The text comes from the first weapon ability that needs no die face to cast and
                // triggers on cast. If the weapon has no such ability, First throws.
                this._attackPatternText.text = heroBuild.EquippedWeaponItem.Abilities.First(x => x.CastingRequirement == ActionDiceFace.None && x.TriggerType == AbilityTriggerType.OnCast).Description;
            }
        }
    }
}
