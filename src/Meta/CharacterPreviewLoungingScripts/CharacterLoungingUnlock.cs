/*
 * Keeps this object active only when MetaInformation's AvailableHeroes includes a hero whose
 * HeroUnit.Identifier equals the serialized _characterIdentifier. The check runs once, in Start;
 * otherwise the object is deactivated.
 */
namespace GuildHall
{
	#region Library Imports

	using System.Linq;
	using CharacterData.Hero;
	using Meta.MetaInformation;
	using ReusableScripts.Generic;
	using UnityEngine;

	#endregion

	public class CharacterLoungingUnlock : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		private string _characterIdentifier;

		#endregion

		#region Methods

		private void Start()
		{
			gameObject.SetActive(Singleton<MetaInformation>.Instance.AvailableHeroes.Any(x => x.HeroUnit.Identifier == _characterIdentifier));
		}

		#endregion
	}
}
