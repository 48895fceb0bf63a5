/*
 * Serializable UnityEvent subclass that passes an AbilityData to its listeners.
 */
namespace UnityEvent
{
	using System;
	using CharacterData.Ability;

	[Serializable]
	public class AbilityDataEvent : UnityEngine.Events.UnityEvent<AbilityData> { }
}
