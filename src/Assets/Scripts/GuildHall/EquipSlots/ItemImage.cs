using Loot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.EquipSlots
{
  [RequireComponent(typeof(Image))]
  public class ItemImage : UIBehaviour
  {
    [SerializeField]
    private Sprite _defaultImage;
    private Image _image;

    protected override void Awake()
    {
      base.Awake();
      _image = GetComponent<Image>();
    }

    public void UpdateItem(LootItemData lootItem)
    {
      if (_image == null) {
        _image = GetComponent<Image>();
      }

      _image.color = lootItem == null ? new Color(1f, 1f, 1f, .05882353f) : Color.white; 
      
      // If the lootItem becomes null, then we should still show the default image. It's sort of an indicator
      //  that this spot is empty.
      if (lootItem == null) {
        _image.sprite = _defaultImage;
        return;
      }

      _image.sprite = lootItem.Image;
    }
  }
}
