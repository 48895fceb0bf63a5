/*
 * Drives the dice-tray camera. It slides the camera between two Z positions at a height fitted to
 * the screen aspect. It also turns mouse input into hover and click calls on the DiceController by
 * raycasting against the dice layer. Setup must run before any mouse call, since those calls use
 * the stored controller.
 */
using UnityEngine;

namespace SolroRel.DiceSystem
{
	public class DiceCameraRaycaster : MonoBehaviour
	{
		private Camera _camera;
		private DiceController _diceController;

		[Header("Layer Masks")]
		[SerializeField]
		private LayerMask _diceLayermask;
		/// <summary>
		/// Holds the last object hit on the dice layer. Hover calls fire only when it changes, and
		/// clicks act on it.
		/// </summary>
		private GameObject _lastMouseOverObject;

		private float _cameraYPos = 30;
		private float _diceCamUpPosZ = -8.7f;
		private float _diceCamDownPosZ = -7.3f;

		public Camera Camera { get { return _camera; } }

		private void Awake()
		{
			useGUILayout = false;

			_camera = GetComponent<Camera>();
		}

		public void Setup(DiceController diceController)
		{
			_diceController = diceController;

			CalculateCameraY();
		}
			
		public void AnimateIn(float duration)
		{
			transform.localPosition = new Vector3(0, _cameraYPos, _diceCamDownPosZ);
			Selvefen.Animation.Animate.LocalPosition(transform, new Vector3(0, _cameraYPos, _diceCamUpPosZ), duration, 0f);
		}

		public void AnimateOut(float duration)
		{
			Selvefen.Animation.Animate.LocalPosition(transform, new Vector3(0, _cameraYPos, _diceCamDownPosZ), duration, 0f);
		}

		private void CalculateCameraY()
		{
			// (16x9 == 1.777, and 4x3 == 1.333)
			
			_cameraYPos = Mathf.Lerp(31.4f, 30f, Mathf.InverseLerp(1.333f, 1.777f, (float)Screen.width / (float)Screen.height));
		}

		public void MouseMoved()
		{
			GameObject mouseOverObject = RaycastAndGetDiceLayerObject(Input.mousePosition);

			if(mouseOverObject == _lastMouseOverObject)
			{
				return;
			}

			_lastMouseOverObject = mouseOverObject;
			ActionDiceScript dice = null;
			if(mouseOverObject)
			{
				dice = mouseOverObject.GetComponent<ActionDiceScript>();
			}
			// The controller receives null when the pointer leaves every die, which lets it clear
			// the hover.
			_diceController.MouseOverDice(dice);
		}

		public void MousePrimaryPressed()
		{
			if(!_lastMouseOverObject)
			{
				return;
			}

			ActionDiceScript dice = _lastMouseOverObject.GetComponent<ActionDiceScript>();
			if(dice)
			{
				_diceController.ClickedOnActionDice(dice);
			}
		}

		private GameObject RaycastAndGetDiceLayerObject(Vector3 mousePos)
		{
			Ray ray = _camera.ScreenPointToRay (mousePos);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, 50f, _diceLayermask)) 
			{
				return hit.collider.gameObject;
			}
			return null;
		}

		private void OnDestroy()
		{
			_diceController = null;
		}
	}
}
