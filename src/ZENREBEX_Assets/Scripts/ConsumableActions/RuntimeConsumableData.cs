using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Loot.Consumables;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Units;

namespace SolroRel.ConsumableActions
{
	/// <summary>
	/// A consumable in the backpack during an encounter: the item it was packed as, its name, description and icon,
	/// and the status effects it gives the unit it is used on.
	/// </summary>
	public class RuntimeConsumableData
	{
		private readonly ConsumableItemData _baseItemData;

		public ConsumableItemData	BaseItemData { get { return _baseItemData; } }
		public string				Name { get { return _baseItemData.Name; } }
		public string				Description { get { return _baseItemData.Description; } }
		public Sprite				Icon { get { return _baseItemData.Image; } }

		public RuntimeConsumableData(ConsumableItemData baseItemData)
		{
			_baseItemData = baseItemData;
		}

		//	the status effects of the consumable, as given by the unit that uses it
		public List<IStatusEffect> CreateStatusEffects(ICombatObject source)
		{
			return _baseItemData.StatusEffectData
				.Select(data => StatusEffectFactory.CreateStatusEffect(source, data.ID, data.Power, data.Duration))
				.Where(statusEffect => statusEffect != null)
				.ToList();
		}
	}
}
