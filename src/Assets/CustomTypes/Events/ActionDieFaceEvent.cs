namespace UnityEvent
{
	using System;
	using SolroRel;

	/// <summary>Raised with the action die face newly assigned to a unit card.</summary>
	[Serializable]
	public class ActionDieFaceEvent : UnityEngine.Events.UnityEvent<ActionDiceFace> { }
}
