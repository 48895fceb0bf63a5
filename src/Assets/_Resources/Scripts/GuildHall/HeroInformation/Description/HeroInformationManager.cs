/*
 * Broadcasts the selected hero's unit and equipped items to inspector-wired events, with one
 * public Change method per slot. Every Change method also recomputes and sends the hero's full set
 * of action die faces, so any slot change refreshes die displays. The item properties read from
 * the shared selected hero on each access instead of caching it.
 */
namespace GuildHall.HeroInformation.Description
{
    using SolroRel;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEvent;
    using Extensions;
    using Loot.Armor;
    using Loot.Crystal;
    using CharacterData.Hero;
    using Loot.Trinket;
    using Loot.Weapon;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine.EventSystems;
    using ReusableScripts.Generic;
    using Meta.MetaInformation;

    public class HeroInformationManager : UIBehaviour
    {
        [SerializeField]
        private LootItemDataEvent _onArmorItemChanged;
        [SerializeField]
        private LootItemDataEvent _onCrystalItemChanged;
        [SerializeField]
        private ActionDiceFaceArrayEvent _onDieFaceUpdated;
        [SerializeField]
        private LootItemDataEvent _onTrinketItemChanged;
        [SerializeField]
        private UnitDataEvent _onUnitChanged;
        [SerializeField]
        private LootItemDataEvent _onWeaponItemChanged;

        /// <summary>
        /// Sends the item first and the recomputed faces second, so die listeners run after item
        /// listeners.
        /// </summary>
        public void ChangeArmor()
        {
            this._onArmorItemChanged.Invoke(this._armorItem);
            this._onDieFaceUpdated.Invoke(this._totalDiceFaces);
        }

        public void ChangeCrystal()
        {
            this._onCrystalItemChanged.Invoke(this._crystalItem);
            this._onDieFaceUpdated.Invoke(this._totalDiceFaces);
        }

        public void ChangeTrinket()
        {
            this._onTrinketItemChanged.Invoke(this._trinketItem);
            this._onDieFaceUpdated.Invoke(this._totalDiceFaces);
        }

        public void ChangeUnit()
        {
            this._onUnitChanged.Invoke(this._heroUnitData);
            this._onDieFaceUpdated.Invoke(this._totalDiceFaces);
        }
        public void ChangeWeapon()
        {
            this._onWeaponItemChanged.Invoke(this._weaponItem);
            this._onDieFaceUpdated.Invoke(this._totalDiceFaces);
        }

        private ArmorItemData _armorItem { get { return Singleton<MetaInformation>.Instance.CurrentlySelectedHero.EquippedArmorItem; } }
        private CrystalItemData _crystalItem { get { return Singleton<MetaInformation>.Instance.CurrentlySelectedHero.EquippedCrystalItem; } }
        private HeroUnitData _heroUnitData { get { return Singleton<MetaInformation>.Instance.CurrentlySelectedHero.HeroUnit; } }
        /// <summary>
        /// Builds the face list in a fixed order: armor, trinket, weapon, then the faces of one
        /// crystal path level.
        /// </summary>
        private ActionDiceFace[] _totalDiceFaces
        {
            get
            {
                List<ActionDiceFace> diceFaces = new List<ActionDiceFace>();
                // Without a unit, an empty array is returned and no item faces are added.
                if (this._heroUnitData == null)
                {
                    return diceFaces.ToArray();
                }
                if (this._armorItem != null)
                {
                    diceFaces.AddRange(this._armorItem.DieFaces);
                }
                if (this._trinketItem != null)
                {
                    diceFaces.AddRange(this._trinketItem.DieFaces);
                }
                if (this._weaponItem != null)
                {
                    diceFaces.AddRange(this._weaponItem.DieFaces);
                }

                // The crystal counts only if one is equipped and its colour is usable by the hero;
                // otherwise the colourless path at level 0 is used. For example, an equipped
                // crystal of an unusable colour contributes the same faces as no crystal at all.
                bool hasCrystalItem = this._crystalItem != null && this._heroUnitData.UsableCrystalColors.Has(this._crystalItem.Color);
                CrystalPathData colorPathToUse = hasCrystalItem ? this._heroUnitData.CrystalPathStats.First(x => x.CrystalColor == this._crystalItem.Color) : this._heroUnitData.CrystalPathStats.First(x => x.CrystalColor == CrystalColor.None);
                // First throws if nothing matches. The hero must therefore have a path for the
                // crystal's colour containing its level, and a colourless path with a level 0
                // entry.
                CrystalLevelData levelDataToUse = hasCrystalItem ? colorPathToUse.CrystalLevelData.First(x => x.Level == this._crystalItem.Level) : colorPathToUse.CrystalLevelData.First(x => x.Level == 0);
                diceFaces.AddRange(levelDataToUse.DieFaces);

                return diceFaces.ToArray();
            }
        }
        private TrinketItemData _trinketItem { get { return Singleton<MetaInformation>.Instance.CurrentlySelectedHero.EquippedTrinketItem; } }
        private WeaponItemData _weaponItem { get { return Singleton<MetaInformation>.Instance.CurrentlySelectedHero.EquippedWeaponItem; } }
    }
}
