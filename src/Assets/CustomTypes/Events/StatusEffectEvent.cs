namespace UnityEvent
{
	using System;
	using SolroRel.Abilities.StatusEffects;

	/// <summary>Raised with a status effect added to or removed from a unit card.</summary>
	[Serializable]
	public class StatusEffectEvent : UnityEngine.Events.UnityEvent<StatusEffect> { }
}
