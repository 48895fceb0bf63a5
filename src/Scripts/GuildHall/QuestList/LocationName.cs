/*
 * Writes the display text of a LevelLocation into the sibling TextMeshProUGUI, in play mode and in
 * edit mode.
 */
using LevelData;
using ReusableScripts.CustomAttributes;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestList
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(TextMeshProUGUI))]
	public class LocationName : UIBehaviour
	{
		private TextMeshProUGUI _locationNameText;

		protected override void OnEnable()
		{
			base.OnEnable();
			this._locationNameText = base.GetComponent<TextMeshProUGUI>();
		}

		public void UpdateLocation(LevelLocation levelLocation)
		{
			// Fetches the text component here if OnEnable has not cached it yet, so an early call
			// does not hit a null reference.
			if (this._locationNameText == null)
			{
				this._locationNameText = base.GetComponent<TextMeshProUGUI>();
			}
			this._locationNameText.text = levelLocation.ToDisplay();
		}
	}
}
