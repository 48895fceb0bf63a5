/*
 * Serializable UnityEvent subclass that passes a UnitData to its listeners.
 */
namespace UnityEvent
{
	using System;
	using Unit;

	[Serializable]
	public class UnitDataEvent : UnityEngine.Events.UnityEvent<UnitData> { }
}
