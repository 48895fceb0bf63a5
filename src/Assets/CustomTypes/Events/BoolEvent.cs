/*
 * Serializable UnityEvent subclass that passes a bool to its listeners.
 */
namespace UnityEvent
{
	using System;

	[Serializable]
	public class BoolEvent : UnityEngine.Events.UnityEvent<bool> { }
}
