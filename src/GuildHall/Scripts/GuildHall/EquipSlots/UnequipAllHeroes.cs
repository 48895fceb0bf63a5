/*
 * Asks for confirmation through a modal window and, if confirmed, strips every equipped armor,
 * crystal, trinket and weapon item from each available hero. The window and its two buttons are
 * instantiated from prefabs per request; cancel only closes it, confirm unequips and then closes.
 * For each hero, the unequipped events are raised first and only then are the items removed.
 */
using GuildHall.Communications;
using Loot;
using Meta.MetaInformation;
using ModalWindow;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EquipSlots
{
  public class UnequipAllHeroes : UIBehaviour
  {
    [SerializeField]
    private GameObject _modalWindow;
    [SerializeField]
    private GameObject _modalWindowButtons;

    /*
     * Public Methods 
     */

    /// <summary>
    /// This triggers a confirmation window to unequip all equipped gear for all available heroes.
    /// </summary>
    public void UnequipEverything()
    {
      // The buttons are created before the window but only attached when the window is initialized
      // with them, in cancel-then-confirm order.
      var cancelButton = Instantiate(_modalWindowButtons).GetComponent<ModalWindowButton>();
      var confirmButton = Instantiate(_modalWindowButtons).GetComponent<ModalWindowButton>();
      var modalWindow = Instantiate(_modalWindow)
        .GetComponent<ModalWindow.ModalWindow>();

      cancelButton.Initialize("Cancel", () => 
        {
          modalWindow.CloseWindow();
        }
      );

      confirmButton.Initialize("Un-Equip", () => {
        UnequipAllItems();
        modalWindow.CloseWindow();
      });

      modalWindow.Initialize("Are You Sure?",
        "Are you sure that you want to remove all gear from your heroes? " +
        "This action can not be undone.", new[] { cancelButton, confirmButton });
    }

    private void UnequipAllItems()
    {
      // Events are raised while the items are still equipped, so listeners see each hero's gear
      // before UnequipItem clears it; each slot is re-checked for null before removal.
      foreach (var hero in MetaInformation.Instance.AvailableHeroes) {
        if (hero.EquippedArmorItem != null) {
          CommunicationHub.Instance.OnHeroItemUnequipped.Invoke(hero.EquippedArmorItem);
        }
        if (hero.EquippedCrystalItem != null) {
          CommunicationHub.Instance.OnHeroItemUnequipped.Invoke(hero.EquippedCrystalItem);
        }
        if (hero.EquippedTrinketItem != null) {
          CommunicationHub.Instance.OnHeroItemUnequipped.Invoke(hero.EquippedTrinketItem);
        }
        if (hero.EquippedWeaponItem != null) {
          CommunicationHub.Instance.OnHeroItemUnequipped.Invoke(hero.EquippedWeaponItem);
        }

        if (hero.EquippedArmorItem != null) {
          hero.UnequipItem(hero.EquippedArmorItem);
        }
        if (hero.EquippedCrystalItem != null) {
          hero.UnequipItem(hero.EquippedCrystalItem);
        }
        if (hero.EquippedTrinketItem != null) {
          hero.UnequipItem(hero.EquippedTrinketItem);
        }
        if (hero.EquippedWeaponItem != null) {
          hero.UnequipItem(hero.EquippedWeaponItem);
        }
      }
    }
  }
}
