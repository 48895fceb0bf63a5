using Loot.Consumables;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.QuestSlip
{
	/// <summary>
	/// This class manages displaying an icon as well as how many the player has within this slot.
	/// </summary>
	public class ItemIcon : UIBehaviour
	{
		private ConsumableItemData _consumableItem;

		[SerializeField]
		private TextMeshProUGUI _itemCountText;

		[SerializeField]
		private Image _itemImage;

		/// <summary>
		/// This is the consumable that this icon is currently displaying.
		/// </summary>
		public ConsumableItemData ConsumableItem
		{
			get { return _consumableItem; }
			set { _consumableItem = value; }
		}

		/// <summary>
		/// This will clear the icon and make the Quest Slip item slot look empty.
		/// </summary>
		public void ClearIcon()
		{
			UpdateItemSlot(null, 0);
		}

		/// <summary>
		/// This method updates this particular slot to present an icon.
		/// </summary>
		public void UpdateItemSlot(ConsumableItemData consumableItem, int amount)
		{
			_consumableItem = consumableItem;

			UpdateItemImage(consumableItem);

			UpdateItemText(amount);
		}

		private void UpdateItemImage(ConsumableItemData consumableItem)
		{
			// If the consumable item is null, hide the image, otherwise update it.
			_itemImage.color = consumableItem == null ? Color.clear : Color.white;
			_itemImage.sprite = consumableItem == null ? null : consumableItem.Image;
		}

		private void UpdateItemText(int amount)
		{
			// If the amount is 0, hide the number text, otherwise set the text.
			_itemCountText.color = amount == 0 ? Color.clear : Color.white;
			_itemCountText.text = amount.ToString();
		}
	}
}
