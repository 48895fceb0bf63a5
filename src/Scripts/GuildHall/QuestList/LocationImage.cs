/*
 * Sets the sprite of the sibling Image to match a LevelLocation, picking from twelve serialized
 * sprites, one for each handled location. ExecuteInEditMode lets the swap also run in the editor.
 */
using System;
using LevelData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.QuestList
{
	[RequireComponent(typeof(Image))]
	[ExecuteInEditMode]
	public class LocationImage : UIBehaviour
	{
		[SerializeField]
		private Sprite _baronsManorSprite;

		[SerializeField]
		private Sprite _cavesSprite;

		[SerializeField]
		private Sprite _dragonbkPeaksSprite;

		[SerializeField]
		private Sprite _eastBank;

		[SerializeField]
		private Sprite _eternalGrounds;

		/// <summary>
		/// Cached in OnEnable, so it can still be null if UpdateLocation is called before the
		/// component has been enabled.
		/// </summary>
		private Image _image;

		[SerializeField]
		private Sprite _minesImage;

		[SerializeField]
		private Sprite _riverFlats;

		[SerializeField]
		private Sprite _rockyPass;

		[SerializeField]
		private Sprite _superDungeon;

		[SerializeField]
		private Sprite _townImage;

		[SerializeField]
		private Sprite _undergroundFortress;

		[SerializeField]
		private Sprite _woodTrails;

		protected override void OnEnable()
		{
			base.OnEnable();
			this._image = base.GetComponent<Image>();
		}

		public void UpdateLocation(LevelLocation levelLocation)
		{
			// Fetching the Image here covers calls that arrive before OnEnable has run.
			if (this._image == null)
			{
				this._image = base.GetComponent<Image>();
			}
			// Each handled case assigns its sprite and returns at once. A sprite field left
			// unassigned in the inspector sets the Image's sprite to null.
			switch (levelLocation)
			{
			case LevelLocation.Town:
				this._image.sprite = this._townImage;
				return;
			case LevelLocation.Mines:
				this._image.sprite = this._minesImage;
				return;
			case LevelLocation.BaronsManor:
				this._image.sprite = this._baronsManorSprite;
				return;
			case LevelLocation.Caves:
				this._image.sprite = this._cavesSprite;
				return;
			case LevelLocation.DragonbkPeak:
				this._image.sprite = this._dragonbkPeaksSprite;
				return;
			case LevelLocation.EastBank:
				this._image.sprite = this._eastBank;
				return;
			case LevelLocation.EternalGrounds:
				this._image.sprite = this._eternalGrounds;
				return;
			case LevelLocation.RiverFlats:
				this._image.sprite = this._riverFlats;
				return;
			case LevelLocation.RockyPass:
				this._image.sprite = this._rockyPass;
				return;
			case LevelLocation.SuperDungeon:
				this._image.sprite = this._superDungeon;
				return;
			case LevelLocation.UndergroundFortress:
				this._image.sprite = this._undergroundFortress;
				return;
			case LevelLocation.WoodTrails:
				this._image.sprite = this._woodTrails;
				return;
			// Any value outside the twelve cases above, such as a newly added enum member, throws
			// instead of keeping the previous sprite.
			default:
				throw new ArgumentOutOfRangeException("levelLocation", levelLocation, null);
			}
		}
	}
}
