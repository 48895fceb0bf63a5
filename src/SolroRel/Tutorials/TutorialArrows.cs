/*
 * Places arrow objects over chosen grid points for the span of a tutorial step. Awake ties
 * creation to the TutorialScript's OnStart and destruction to its OnComplete, and removes this
 * component when no TutorialScript is on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.Tutorials
{
	public class TutorialArrows : MonoBehaviour
	{
		[SerializeField]
		private GameObject _arrowPrefab;

		[Header("Tutorial Arrows")]
		[SerializeField]
		private List<GridPoint> _arrowLocations = new List<GridPoint>();

		private List<GameObject> _arrowInstances = new List<GameObject>();

		#region Instantiation and Destruction

		private void Awake()
		{
			useGUILayout = false;

			TutorialScript tutorialScript = GetComponent<TutorialScript>();
			if(tutorialScript)
			{
				tutorialScript.OnStart.AddListener(CreateArrowObjects);
				tutorialScript.OnComplete.AddListener(DestroyArrowObjects);
			}
			else
			{
				Destroy(this);
			}
		}

		#endregion // End Instantiation

		#region Public Functions

		private void CreateArrowObjects()
		{
			foreach(GridPoint gridPoint in _arrowLocations)
			{
				GameObject instance = Instantiate(_arrowPrefab, Vector3.zero, Quaternion.identity);
				// Grid x maps to world x and grid y to world z, and each arrow sits 1.5 units up.
				instance.transform.position = new Vector3(gridPoint.x, 1.5f, gridPoint.y);
				_arrowInstances.Add(instance);
			}
		}

		private void DestroyArrowObjects()
		{
			// Destroys from the front until the list is empty, so a later OnStart begins with an
			// empty list.
			while (_arrowInstances.Count > 0)
			{
				Destroy(_arrowInstances[0]);
				_arrowInstances.RemoveAt(0);
			}
		}
		#endregion // End Public Functions
	}
}
