/*
 * Marks one popup page; its Awake only turns off the OnGUI layout pass.
 */
using UnityEngine;

namespace SolroRel.Tutorials
{
	public class TutorialPopupSlide : MonoBehaviour
	{

		#region Instantiation and Destruction

		void Awake()
		{
			useGUILayout = false;
		}

		#endregion // End Instantiation and Destruction
	
	}
}
