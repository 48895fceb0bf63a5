/*
 * Shows the names of an item's passive abilities, comma-separated, in the TextMeshPro text on the
 * same GameObject. UpdateItem picks the abilities by item type and hands them to UpdateText, which
 * joins them. Weapons and armor show their own abilities. Crystals show abilities from the
 * selected hero's crystal path, plus the crystal's own. Trinkets, other types and null show
 * nothing. Awake caches the text component, so it must run before UpdateItem.
 */
using System.Linq;
using System.Text;
using CharacterData.Ability;
using CharacterData.Hero;
using Extensions;
using Loot;
using Loot.Armor;
using Loot.Crystal;
using Loot.Trinket;
using Loot.Weapon;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using SolroRel;
using SolroRel.Abilities;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard.Abilities
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class PassiveAbilitiesManager : UIBehaviour
    {
        #region Private Variables
        private TextMeshProUGUI _passiveAbilitiesText;
        #endregion

        protected override void Awake()
        {
            base.Awake();
            _passiveAbilitiesText = GetComponent<TextMeshProUGUI>();
        }

        public void UpdateItem(LootItemData lootItem)
        {
            if (lootItem == null)
            {
                _passiveAbilitiesText.text = string.Empty;
                return;
            }
            switch (lootItem.Type)
            {
                case ItemType.Weapon:
                    // An ability counts as passive only if it needs no dice face to cast and is
                    // not triggered on cast.
                    UpdateText(((WeaponItemData) lootItem).Abilities
                        .Where(x => x.CastingRequirement == ActionDiceFace.None &&
                                    x.TriggerType != AbilityTriggerType.OnCast).ToArray());
                    break;
                case ItemType.Armor:
                    UpdateText(((ArmorItemData) lootItem).Abilities
                        .Where(x => x.CastingRequirement == ActionDiceFace.None &&
                                    x.TriggerType != AbilityTriggerType.OnCast).ToArray());
                    break;
                case ItemType.Crystal:
                    _passiveAbilitiesText.text = string.Empty;
                    // With no selected hero there is no crystal path to read, so the text stays
                    // empty.
                    if(MetaInformation.Instance.CurrentlySelectedHero == null)
                        break;

                    CrystalItemData crystal = lootItem as CrystalItemData;

                    // A hero who cannot use this crystal color sees no abilities at all.
                    if(!MetaInformation.Instance.CurrentlySelectedHero.HeroUnit.UsableCrystalColors.Has(crystal.Color))
                        break;

                    // First throws if the hero has no path entry for the color, or no level entry
                    // matching the crystal's level.
                    var abilities =
                        MetaInformation.Instance.CurrentlySelectedHero.HeroUnit.CrystalPathStats
                            .First(x => x.CrystalColor == crystal.Color).CrystalLevelData
                            .First(x => x.Level == crystal.Level).Abilities.Where(x =>
                                x.CastingRequirement == ActionDiceFace.None &&
                                x.TriggerType != AbilityTriggerType.OnCast).ToList();
                    // The crystal's own abilities are added after the path abilities and are not
                    // filtered.
                    abilities.AddRange(((CrystalItemData)lootItem).Abilities);
                    UpdateText(abilities.ToArray());
                    break;
                case ItemType.Trinket:
                    UpdateText(new AbilityData[0]);
                    break;
                default:
                    UpdateText(new AbilityData[0]);
                    break;
            }
        }

        /// <summary>
        /// For example, abilities named A, B and C give "A, B, C", and an empty array clears the
        /// text.
        /// </summary>
        private void UpdateText(params AbilityData[] abilities)
        {
            if (abilities.Length == 0)
            {
                _passiveAbilitiesText.text = string.Empty;
                return;
            }
            var abilityText = new StringBuilder();
            abilityText.Append(abilities[0].Name);
            for (int i = 1; i < abilities.Length; i++)
            {
                abilityText.AppendFormat(", {0}", abilities[i].Name);
            }

            _passiveAbilitiesText.text = abilityText.ToString();
        }
    }
}
