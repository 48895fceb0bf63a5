/*
 * Serializable UnityEvent variant that passes a HeroBuild to its listeners.
 */
namespace UnityEvent
{
	using System;
	using GuildHall.MetaStateData;

	[Serializable]
	public class HeroBuildEvent : UnityEngine.Events.UnityEvent<HeroBuild> { }
}
