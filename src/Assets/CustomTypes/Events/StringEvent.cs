/*
 * Serializable UnityEvent subclass that passes a string to its listeners.
 */
namespace UnityEvent
{
	using System;

	[Serializable]
	public class StringEvent : UnityEngine.Events.UnityEvent<string> { }
}
