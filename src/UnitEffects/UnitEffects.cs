using UnityEngine;
using SolroRel.Abilities;
using SolroRel.SFX;
using SolroRel.VFX;

namespace SolroRel.Units.Effects
{
	/// <summary>
	/// Holds the sound effect clips played when a unit is interacted with.
	/// </summary>
	public class UnitEffects : MonoBehaviour 
	{
		
		[HeaderAttribute("Unit Interaction")]
		/// <summary>
		/// The 'dropped' unit sfx clip.
		/// </summary>
		public AudioClip unitDropped;

		/// <summary>
		/// The 'pickedup' unit sfx clip.
		/// </summary>
		public AudioClip unitPickedup;
		
		/// <summary>
		/// The 'selected' unit sfx clip
		/// </summary>
		public AudioClip unitSelected;

		/*	Unity Lifecycle	*/
		void Awake () {
			useGUILayout = false;
		}

		void Update () {
			
		}
	}
}
