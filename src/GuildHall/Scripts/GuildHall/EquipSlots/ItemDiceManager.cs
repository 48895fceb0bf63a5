/*
 * Rebuilds a row of die-face images under this object for a loot item: it removes every existing
 * child, gathers the item's action die faces and instantiates one prefab per face. Weapon, armor
 * and trinket items carry their faces directly, while crystal faces come from the selected hero's
 * crystal path matching the crystal's color and level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Loot;
using Loot.Armor;
using Loot.Crystal;
using Loot.Trinket;
using Loot.Weapon;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using SolroRel;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.EquipSlots
{
  public class ItemDiceManager : UIBehaviour
  {
    [SerializeField]
    private GameObject _dieImagePrefab;

    public void UpdateItem(LootItemData lootItem)
    {
      // Children are collected into a list first so the transform is not enumerated while its
      // children are being destroyed.
      var childrenToDestroy = new List<Transform>();
      foreach (Transform child in transform) {
        childrenToDestroy.Add(child);
      }
      childrenToDestroy.ForEach(child =>
      {
        // Destroy is deferred and meant for play mode; outside play mode DestroyImmediate removes
        // the child at once.
        if (Application.isPlaying) {
          Destroy(child.gameObject);
        }
        else
        {
          DestroyImmediate(child.gameObject);
        }
      });

      // If the lootItem is null, we should exit here.
      if (lootItem == null) {
        return;
      }

      // We really only need 1 to 2 dice faces 
      var dieFaces = new List<ActionDiceFace>(2);
      // Exact type comparison, so a subclass of these data types falls through to the final else
      // and throws.
      if (lootItem.GetType() == typeof(WeaponItemData)) {
        dieFaces.AddRange(((WeaponItemData)lootItem).DieFaces);
      }
      else if (lootItem.GetType() == typeof(ArmorItemData)) {
        dieFaces.AddRange(((ArmorItemData)lootItem).DieFaces);
      }
      else if (lootItem.GetType() == typeof(CrystalItemData)) {
        // With no selected hero, or no path or level matching the crystal, the slot ends with no
        // dice instead of throwing.
        if (MetaInformation.Instance.CurrentlySelectedHero == null) {
          return;
        }
        var crystalPath = MetaInformation.Instance.CurrentlySelectedHero.HeroUnit.CrystalPathStats.FirstOrDefault(x => x.CrystalColor == ((CrystalItemData)lootItem).Color);
        if (crystalPath == null) {
          return;
        }
        var crystalLevel = crystalPath.CrystalLevelData.FirstOrDefault(x => x.Level == ((CrystalItemData)lootItem).Level);
        if (crystalLevel == null) {
          return;
        }

        dieFaces.AddRange(crystalLevel.DieFaces);
      }
      else if (lootItem.GetType() == typeof(TrinketItemData)) {
        dieFaces.AddRange(((TrinketItemData)lootItem).DieFaces);
      }
      else {
        throw new ArgumentException("Unexpected type passed in.");
      }

      // Instantiate the proper number of dice known to be selected for this LootItem.
      foreach (ActionDiceFace dieFace in dieFaces) {
        var dieImage = Instantiate(_dieImagePrefab);
        // Passing false keeps the prefab's local layout instead of preserving its world position
        // under the new parent.
        dieImage.transform.SetParent(transform, false);
        dieImage.GetComponent<DieFaceImage>().UpdateDieFace(dieFace);
      }
    }
  }
}
