/*
 * Swaps this image's sprite to the border matching an item's rarity: common, rare or mystic. An
 * empty slot shows the common border, while an item whose rarity is null or an unlisted value
 * throws.
 */
using System;
using Loot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.EquipSlots
{
  [RequireComponent(typeof(Image))]
  public class RarityBorder : UIBehaviour
  {
    [SerializeField]
    private Sprite _commonBorder;
    [SerializeField]
    private Sprite _mysticBorder;
    [SerializeField]
    private Sprite _rareBorder;
    private Image _image;

    protected override void Awake()
    {
      base.Awake();

      _image = GetComponent<Image>();
    }

    public void UpdateItem(LootItemData lootItem)
    {
      // Fetching here as well covers a call that arrives before Awake has cached the Image.
      if (_image == null)
      {
        _image = GetComponent<Image>();
      }

      if (lootItem == null) {
        _image.sprite = _commonBorder;
        return;
      }

      if (lootItem.Rarity == null) {
        throw new ArgumentOutOfRangeException("lootItem", lootItem, null);
      }

      switch (lootItem.Rarity.Value) {
        case LootRarity.Common:
          _image.sprite = _commonBorder;
          break;
        case LootRarity.Rare:
          _image.sprite = _rareBorder;
          break;
        case LootRarity.Mystic:
          _image.sprite = _mysticBorder;
          break;
        default:
          throw new ArgumentOutOfRangeException("lootItem", lootItem, null);
      }
    }
  }
}
