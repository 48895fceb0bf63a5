using UnityEngine;
using SolroRel;
using SolroRel.Abilities;
using System;
using SolroRel.ItemSystems.Equipment;

namespace SolroRel.Units{
	/// <summary>
	/// Manager for adding weapon prefabs to the unit gameobject.
	/// </summary>
	public class UnitGraphics : MonoBehaviour
	{

		/// <summary>
		/// The bone where Spells are cast from on the prefab.
		/// </summary>
		[HeaderAttribute("Ability Effects")]
		public Transform  spellcastTransform;	
		
		/// <summary>
		/// The weapon refabrb's weapon type.
		/// </summary>
		[HeaderAttribute("Weapon Type")]
		public WeaponType WeaponType;
	
		/*	Unity Lifecyle	*/
		void Awake () {
			useGUILayout = false;
		}
		
	}
}
