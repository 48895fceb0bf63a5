/*
 * Rebuilds the ability list for a loot item by destroying the old entries and creating one prefab
 * instance per ability. Weapons and trinkets supply their own abilities. Crystals take theirs from
 * the selected hero's crystal path for the crystal's color and level. Other item types leave the
 * list empty.
 */
using System.Linq;
using CharacterData.Ability;
using CharacterData.Hero;
using Extensions;
using Loot;
using Loot.Crystal;
using Loot.Trinket;
using Loot.Weapon;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard.Abilities
{
    public class AbilityManager : UIBehaviour
    {
        [SerializeField]
        #region Private Variables
        private GameObject _abilityPrefab;
        #endregion

        public void UpdateItem(Loot.LootItemData lootItem)
        {
            foreach (var child in transform)
            {
                // Destroy takes effect at the end of the frame, so enumerating children while
                // destroying them skips none.
                Destroy(((Transform) child).gameObject);
            }
            if(lootItem == null)
                return;

            switch (lootItem.Type)
            {
                case ItemType.Weapon:
                    DisplayAbilities(((WeaponItemData) lootItem).Abilities.ToArray());
                    break;
                case ItemType.Trinket:
                    DisplayAbilities(((TrinketItemData) lootItem).Abilities.ToArray());
                    break;
                case ItemType.Crystal:
                    // With no selected hero, or a color the hero cannot use, the crystal shows no
                    // abilities.
                    if(MetaInformation.Instance.CurrentlySelectedHero == null)
                        break;
	              
                    CrystalItemData crystalLootItem = lootItem as CrystalItemData;

                    if(!MetaInformation.Instance.CurrentlySelectedHero.HeroUnit.UsableCrystalColors.Has(crystalLootItem.Color))
                        break;

                    // The hero must have a path for this color with an entry for this level, since
                    // First throws otherwise; results are ordered by casting requirement, then
                    // name.
                    AbilityData[] abilities = MetaInformation.Instance.CurrentlySelectedHero.HeroUnit.CrystalPathStats.First(x => x.CrystalColor == crystalLootItem.Color).CrystalLevelData
                        .First(x => x.Level == crystalLootItem.Level).Abilities.OrderBy(x => x.CastingRequirement).ThenBy(x => x.Name).ToArray();

                    DisplayAbilities(abilities);
                    break;
            }
        }

        private void DisplayAbilities(params AbilityData[] abilities)
        {
            foreach (var ability in abilities)
            {
              AbilityItemManager abilityInstance = Instantiate(_abilityPrefab).GetComponent<AbilityItemManager>();
                // Passing false keeps the prefab's local layout instead of preserving its world
                // position.
                abilityInstance.transform.SetParent(transform, false);
                abilityInstance.UpdateAbility(ability);
            }
        }
    }
}
