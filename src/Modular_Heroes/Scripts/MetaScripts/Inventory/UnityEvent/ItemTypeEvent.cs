using System;
using GuildHall.Inventory;
using Loot;
using UnityEngine;

namespace UnityEvent
{
	/// <summary>
	/// The UnityEvent which is invoked when one of the filter toggles is selected.
	/// </summary>
	[Serializable]
	public class ItemTypeEvent : UnityEngine.Events.UnityEvent<ItemType>
	{

	}
}
