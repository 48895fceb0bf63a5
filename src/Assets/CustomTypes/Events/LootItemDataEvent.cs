/*
 * Serializable UnityEvent subclass that passes a LootItemData to its listeners.
 */
namespace UnityEvent
{
	using System;
	using Loot;

	[Serializable]
	public class LootItemDataEvent : UnityEngine.Events.UnityEvent<LootItemData> { }
}
