namespace SolroRel.Units
{
	#region Library Imports

	using ItemSystems.Equipment;
	using UnityEngine;

	#endregion

	public class HeroWeaponToggleScript : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		private WeaponType _weaponType;

		#endregion

		#region Properties

		/// <summary>
		/// The type of weapon that this toggles when equipping the weapon that this represents.
		/// </summary>
		public WeaponType WeaponType
		{
			get { return _weaponType; }
		}

		#endregion

		#region Methods

		private void Awake()
		{
			useGUILayout = false;
		}

		#endregion
	}
}
