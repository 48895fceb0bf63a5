/*
 * Shows a 3D model of the selected hero under this object and keeps its weapon display current.
 * Awake subscribes to the communication hub's hero-selected, item-equipped and item-unequipped
 * events. Each of these leads to UpdateSelectedHero, which destroys the old model, instantiates
 * the hero's character prefab, and activates only the weapon child whose type matches the equipped
 * weapon. OnDestroy unsubscribes while the hub still exists.
 */
namespace GuildHall.HeroInformation {
    using Communications;

    using Loot;

    using MetaStateData;

    using Meta.MetaInformation;

    using ReusableScripts.Generic;
    using ReusableScripts.MonoBehaviours;

    using SolroRel.ItemSystems.Equipment;
    using SolroRel.Units;

    using UnityEngine;

    public class HeroModelManager : MonoBehaviour {
        private GameObject _currentModel;

        public void UpdateSelectedHero(HeroBuild heroUnit) {
            if (_currentModel != null) {
                Destroy(_currentModel);
            }

            _currentModel = Instantiate(heroUnit.HeroUnit.CharacterPrefab);

            _currentModel.transform.SetParent(transform);
            _currentModel.transform.localEulerAngles = Vector3.zero;
            // The local rotation is zeroed first, so the 180° turn about up is relative to the
            // parent and does not add to the prefab's own rotation.
            _currentModel.transform.Rotate(Vector3.up, 180);
            _currentModel.transform.localPosition = Vector3.zero;

            // Ref: http://answers.unity3d.com/questions/408262/so-what-is-the-status-of-the-includeinactive-param.html
            HeroWeaponToggleScript[] weaponToggles = _currentModel.GetComponentsInChildren<HeroWeaponToggleScript>(true);
            foreach (HeroWeaponToggleScript toggle in weaponToggles) {
                // A child is shown only when a weapon is equipped, its type matches the toggle,
                // and the type isn't None. With no weapon equipped, every child is hidden.
                toggle.gameObject.SetActive(heroUnit.EquippedWeaponItem && heroUnit.EquippedWeaponItem.Type == toggle.WeaponType && heroUnit.EquippedWeaponItem.Type != WeaponType.None);
            }
        }

        private void Awake() {
            CommunicationHub.Instance.OnHeroSelected.AddListener(UpdateSelectedHero);
            CommunicationHub.Instance.OnHeroItemEquipped.AddListener(ItemEquippedMonitor);
            CommunicationHub.Instance.OnHeroItemUnequipped.AddListener(ItemEquippedMonitor);
        }

        private void ItemEquippedMonitor(LootItemData lootItem) {
            // A null item is not filtered out, so it still triggers a rebuild. Only items that are
            // not weapons are skipped.
            if (lootItem != null && lootItem.Type != ItemType.Weapon) {
                return;
            }

            UpdateSelectedHero(MetaInformation.Instance.CurrentlySelectedHero);
        }

        private void OnDestroy() {
            // Avoids going through Instance once the hub is gone, as can happen when objects are
            // torn down.
            if (!CommunicationHub.InstanceIsNull) {
                CommunicationHub.Instance.OnHeroSelected.RemoveListener(UpdateSelectedHero);
                CommunicationHub.Instance.OnHeroItemEquipped.RemoveListener(ItemEquippedMonitor);
                CommunicationHub.Instance.OnHeroItemUnequipped.RemoveListener(ItemEquippedMonitor);
            }
        }
    }
}
