/*
 * Fires a tutorial trigger every time the loot drop controller raises its loot-dropped event. No
 * condition is checked.
 */
using Loot;

namespace SolroRel.Tutorials
{
    public class LootWasDroppedTrigger : GenericTrigger
	{
		public override void Activate()
		{
			LootDropController.OnLootWasDropped += OnLootWasDropped;
		}

		public override void Deactivate()
		{
			LootDropController.OnLootWasDropped -= OnLootWasDropped;
		}

		private void OnLootWasDropped()
		{
			Trigger();
		}
	}
}
