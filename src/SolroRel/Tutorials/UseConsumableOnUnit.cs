using Loot.Consumables;
using UnityEngine;

namespace SolroRel.Tutorials
{
	/// <summary>
	/// A tutorial step that teaches the backpack: while it is active, the consumables menu offers only its target item.
	/// </summary>
	public class UseConsumableOnUnit : TutorialSlide
	{
		/// <summary>
		/// Set only in the inspector. This class exposes it read-only and holds no completion
		/// logic.
		/// </summary>
		[SerializeField]
		private ConsumableItemData _targetConsumableItem;

		public ConsumableItemData TargetConsumableItem
		{
			get { return _targetConsumableItem; }
		}
	}
}
