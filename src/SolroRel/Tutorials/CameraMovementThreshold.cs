/*
 * Tutorial slide that completes once the player has zoomed, dragged and rotated the camera far
 * enough in at least two of those three ways. Activate records the main camera's field of view and
 * its root transform's position and Euler angles, then subscribes to
 * SimpleCameraControls.OnCameraMoved. Each event subtracts the change since the last recorded
 * value from that kind's remaining amount. Deactivate unsubscribes and allows input cascade again.
 */
using SolroRel.CameraSystem;
using UnityEngine;

namespace SolroRel.Tutorials
{
	public class CameraMovementThreshold : TutorialSlide
	{
		#region Camera Zoom

		/// <summary>
		/// Total change in field of view, in degrees, needed for zoom to count as done.
		/// </summary>
		private float _zoomThreshold = 5f;

		private Camera _mainCamera;
		private bool _zoomThresholdCompleted;
		private float _currentZoomThreshold;
		private float _lastFOV;

		#endregion // End Camera Zoom

		#region Camera Drag

		/// <summary>
		/// Total distance, in world units, that the camera root must travel for drag to count as
		/// done.
		/// </summary>
		private float _dragThreshold = 2f;


		private bool _dragThresholdCompleted;
		private float _currentDragThreshold;

		private Vector3 _lastCameraPos = new Vector3();

		#endregion // End Camera Drag

		#region Camera Rotate

		/// <summary>
		/// Total rotation, in degrees, needed for rotate to count as done.
		/// </summary>
		private float _rotateThreshold = 15f;

		private bool _rotateThresholdComplete;
		private float _currentRotateThreshold;

		/// <remarks>We use Euler angles here, 
		/// but could switch over to a Quaternion at some point</remarks>
		private Vector3 _lastCameraEulerAngles = new Vector3();

		#endregion // End Camera Rotate

		#region Activation and Deactivation

		public override void Activate()
		{
			base.Activate();

			// 禁止在教程期间进行输入级联
			allowInputCascade = false;

			#region Camera Setup

			#region Zoom Setup

			_mainCamera = Camera.main;

			// Remaining amounts restart from the full thresholds on each activation; the completed
			// flags are not reset here.
			_currentZoomThreshold = _zoomThreshold;
			_lastFOV = _mainCamera.fieldOfView;

			#endregion // End Zoom Setup

			#region Drag Setup

			_currentDragThreshold = _dragThreshold;
			// Drag and rotation are measured on the camera's root transform, which is also the
			// object the handler reads through cameraTransform.root.
			_lastCameraPos = _mainCamera.transform.root.position;

			#endregion // End Drag Setup

			#region Rotate Setup

			_currentRotateThreshold = _rotateThreshold;
			_lastCameraEulerAngles = _mainCamera.transform.root.localEulerAngles;
			
			#endregion // End Rotate Setup

			SimpleCameraControls.OnCameraMoved += OnCameraMoved;

			#endregion // End Camera Setup
        }

		public override void Deactivate()
		{
			base.Deactivate();

			allowInputCascade = true;

			SimpleCameraControls.OnCameraMoved -= OnCameraMoved;
		}

		#endregion // End Activation and Deactivation

		#region Camera Delegates

		/// <param name="cameraTransform">The transform of the camera that moved</param>
		private void OnCameraMoved(Transform cameraTransform)
		{
			int numCompleted = 0;

			#region Zoom Listener

			if(!_zoomThresholdCompleted)
			{
				float currFOV = _mainCamera.fieldOfView;
				if (currFOV != _lastFOV)
				{
					// Deltas are added as absolute values, so zooming in by 3 and back out by 3
					// counts as 6 and finishes the 5-degree threshold.
					float zoomAmount = Mathf.Abs(currFOV - _lastFOV);
					_currentZoomThreshold -= zoomAmount;
					
					if(_currentZoomThreshold <= 0f)
					{
						_zoomThresholdCompleted = true;
						Debug.Log("<color=magenta>Cam Zoom - Complete</color>");
					}

					// 记下最后的FOV以便计算增量
					_lastFOV = currFOV;
				}
			}
			else
			{
				// A kind adds to numCompleted only on events after the one that finished it. The
				// slide therefore completes no sooner than the event that follows the second
				// finished kind.
				numCompleted++;
			}

			#endregion // End Zoom Listener

			#region Drag Listener

			if (!_dragThresholdCompleted)
			{
				Vector3 currCameraPos = cameraTransform.root.position;

				if (currCameraPos != _lastCameraPos)
				{
					float dragAmount = Vector3.Distance(currCameraPos, _lastCameraPos);
					_currentDragThreshold -= dragAmount;
					
					if(_currentDragThreshold <= 0f)
					{
						_dragThresholdCompleted = true;
						Debug.Log("<color=magenta>Cam Drag - Complete</color>");
					}

					// 记下最后的位置以便计算增量
					_lastCameraPos = currCameraPos;
				}
			}
			else
			{
				numCompleted++;
			}

			#endregion // End Drag Listener

			#region Rotate Listener

			if (!_rotateThresholdComplete)
			{
				Vector3 currEulerAngles = cameraTransform.root.localEulerAngles;

				if (currEulerAngles != _lastCameraEulerAngles)
				{
					// Quaternion.Angle returns the shortest angle between the two orientations, so
					// an Euler wrap from 359 to 1 counts as 2 degrees, not 358.
					float rotateAmount = Quaternion.Angle(Quaternion.Euler(currEulerAngles), Quaternion.Euler(_lastCameraEulerAngles));
					_currentRotateThreshold -= rotateAmount;

					if(_currentRotateThreshold <= 0f)
					{
						_rotateThresholdComplete = true;
						Debug.Log("<color=magenta>Cam Rotate - Complete</color>");
					}

					// 记下最后的欧拉角以便计算增量
					_lastCameraEulerAngles = currEulerAngles;
				}
			}
			else
			{
				numCompleted++;
			}

			#endregion // End Rotate Listener

			// 我们只使用这三种方法中的两种来激活此幻灯片
			if(numCompleted >= 2)
			{
				Completed();
			}
		}

		#endregion // End Camera Delegates
	}
}
