using System;
using Loot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.ItemCard
{
	/// <summary>
	/// This manages the background image of the item card. The image is based upon the rarity of the item.
	/// </summary>
	[RequireComponent(typeof(Image))]
	[ExecuteInEditMode]
	public class BackgroundManager : UIBehaviour
	{
		#region Private Variables
		private Image _backgroundImage;
		[SerializeField]
		private Sprite _commonRaritySprite;
		[SerializeField]
		private Sprite _mysticRaritySprite;
		[SerializeField]
		private Sprite _rareRaritySprite;
		#endregion

		protected override void Awake()
		{
			base.Awake();
			_backgroundImage = GetComponent<Image>();
			_backgroundImage.sprite = _commonRaritySprite;
		}

		/// <summary>
		/// Changes the background sprite based on the rarity of the item.
		/// </summary>
		public void UpdateItem(LootItemData lootItem)
		{
			if (_backgroundImage == null)
			{
				_backgroundImage = GetComponent<Image>();
			}

			if (lootItem == null)
			{
				_backgroundImage.sprite = _commonRaritySprite;
				return;
			}

			if(lootItem.Type == ItemType.Consumable)
			{
				_backgroundImage.sprite = _commonRaritySprite;
				return;
			}

			switch (lootItem.Rarity)
			{
				case LootRarity.Common:
					_backgroundImage.sprite = _commonRaritySprite;
					break;
				case LootRarity.Rare:
					_backgroundImage.sprite = _rareRaritySprite;
					break;
				case LootRarity.Mystic:
					_backgroundImage.sprite = _mysticRaritySprite;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
