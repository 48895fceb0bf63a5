/*
 * Serializable UnityEvent subclass that passes an int to its listeners.
 */
namespace UnityEvent
{
	using System;

	[Serializable]
	public class IntegerEvent : UnityEngine.Events.UnityEvent<int> { }
}
